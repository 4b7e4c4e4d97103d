/*
 * Builds an HTML statistics report for one organisation over a date range, covering up to three
 * document sources. The user first picks the organisation, which sets _orgId and enables the
 * report button, then ticks sources and dates. The click handler validates the input, saves the
 * dates to LocalSettings, builds the report and opens it. Building inlines script and style files
 * into an HTML template and appends one section per ticked source, each filled from three
 * StatFactory queries keyed by _orgId. The finished page is written to the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.Statistics;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Statistics.Diadoc;
using QuasaNex.Domain.Items.Statistics.Enums;
using QuasaNex.NsiForms;
using QuasaNex.Statistics;
using QuasaNex.Domain.Items.Statistics.Sbis;
using QuasaNex.Domain.Items.Statistics.Dossier;

namespace QuasaNex.Forms.Statistics
{
    public partial class StatForm : Form
    {
        /// <summary>
        /// Logger for this class; records failures from report building before the user sees a
        /// message box.
        /// </summary>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Id of the organisation chosen in the selection dialog. It stays 0 until a selection is
        /// confirmed, which is also when the report button becomes enabled, so every query below
        /// runs with a chosen id.
        /// </summary>
        private int _orgId;

        public StatForm()
        {
            InitializeComponent();
            // Restores the period used last time; the click handler writes these values back after
            // validation passes.
            BeginDateDateTimePicker.Value = LocalSettings.Instance.StatDateBegin;
            EndDateDateTimePicker.Value = LocalSettings.Instance.StatDateEnd;
        }

        /// <summary>
        /// Split breaks the name at every character not allowed in file names and Concat joins the
        /// pieces, so those characters are dropped: "A/B:C" becomes "ABC".
        /// </summary>
        public string RemoveInvalidChars(string filename)
        {
            return string.Concat(filename.Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>
        /// Steps run in a fixed order: validate, persist the dates, then build and open the file.
        /// Any exception from reading templates, querying or writing is logged and shown in a
        /// message box, so it does not escape the handler.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateParams())
                    return;

                // Dates are saved before the build, so they persist even if building the report
                // fails afterwards.
                LocalSettings.Instance.StatDateBegin = BeginDateDateTimePicker.Value;
                LocalSettings.Instance.StatDateEnd = EndDateDateTimePicker.Value;

                // BuildStatFile returns the path of the written HTML file, which is handed to
                // Process.Start to open.
                Process.Start(BuildStatFile());
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при формировании статистического отчета");
                MessageBox.Show("Ошибка при формировании статистического отчета:\n" + ex.Message, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Warns the user and returns false on the first failed check. Equal begin and end dates
        /// are accepted, since only a begin date strictly later than the end date is rejected.
        /// </summary>
        private bool ValidateParams()
        {
            if (!IncludeDiadocCheckBox.Checked && !IncludeFileCheckBox.Checked && !IncludeSbisCheckBox.Checked)
            {
                MessageBox.Show("Выберите хотя бы один источник документов.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (BeginDateDateTimePicker.Value > EndDateDateTimePicker.Value)
            {
                MessageBox.Show("Начальная дата отчета больше конечной.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private string BuildStatFile()
        {
            // Template and asset paths are resolved against the process's current directory, so
            // they depend on where the program was started from.
            StringBuilder htmlBase = new StringBuilder(System.IO.File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Statistics\\html\\B2ClientEdoStat.html")));
            string chartjs = System.IO.File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Statistics\\scripts\\Chart.js"));
            // Each ~name~ placeholder is replaced by the full file content, so the page carries
            // its scripts and styles inline and needs no asset folder next to it.
            htmlBase = htmlBase.Replace("~Chart.js~", chartjs);
            string bootstrapjs = System.IO.File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Statistics\\scripts\\bootstrap.bundle.min.js"));
            htmlBase = htmlBase.Replace("~bootstrap.bundle.min.js~", bootstrapjs);
            string bootstrapmincss = System.IO.File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Statistics\\css\\bootstrap.min.css"));
            htmlBase = htmlBase.Replace("~bootstrap.min.css~", bootstrapmincss);
            htmlBase = htmlBase.Replace("~title~", GetOrgName());

            // The radio choice decides which date the Diadoc and SBIS queries filter by; the
            // disk-loaded section takes no such argument.
            var statDateSource = rbDocDate.Checked ? StatDateSource.DocDate : StatDateSource.SendReceiveDate;

            StringBuilder body = new StringBuilder();

            body.AppendLine(HtmlHelper.StatOrgHeader(GetOrgName()));
            body.AppendLine(HtmlHelper.StatPeriodHeader(BeginDateDateTimePicker.Value.ToString("dd.MM.yyyy"), EndDateDateTimePicker.Value.ToString("dd.MM.yyyy"), statDateSource));
            // The table of contents gets the same three flags as the sections below, so its
            // entries match the sections actually written.
            body.AppendLine(HtmlHelper.TableOfContent(IncludeDiadocCheckBox.Checked, IncludeFileCheckBox.Checked, IncludeSbisCheckBox.Checked));

            // Sections appear in the order Diadoc, disk-loaded, SBIS. A separator line follows
            // each of the first two, and only when that section is present.
            if (IncludeDiadocCheckBox.Checked)
            {
                BuildDiadocStat(body, BeginDateDateTimePicker.Value, EndDateDateTimePicker.Value, statDateSource);
                body.AppendLine(HtmlHelper.NewLine());
            }

            if (IncludeFileCheckBox.Checked)
            {
                BuildDossierStat(body, BeginDateDateTimePicker.Value, EndDateDateTimePicker.Value);
                body.AppendLine(HtmlHelper.NewLine());
            }

            if (IncludeSbisCheckBox.Checked)
            {
                BuildSbisStat(body, BeginDateDateTimePicker.Value, EndDateDateTimePicker.Value, statDateSource);
            }

            // StringBuilder.Replace changes htmlBase in place, so its return value need not be
            // assigned.
            htmlBase.Replace("~body~", body.ToString());

            // The file name combines the organisation text and today's date. A second report for
            // the same organisation on the same day therefore gets the same path and is
            // overwritten by WriteAllText.
            string path = Path.Combine(Path.GetTempPath(), RemoveInvalidChars("Отчет_по_Диадок_" + tbSender.Text + "_" + DateTime.Now.ToString("dd.MM.yyyy") + ".html"));
            System.IO.File.WriteAllText(path, htmlBase.ToString());
            return path;
        }

        /// <summary>
        /// Writes an anchored heading, then inbound/outbound totals, counts by document type and
        /// counts by period, each from its own StatFactory query. The section ends with a link back
        /// to the top.
        /// </summary>
        private void BuildSbisStat(StringBuilder body, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            body.AppendLine("<a id=\"sbis\"><h4 style=\"text-align: center;\">Документы из системы СБИС (Saby Docs)</h4><br>");
            var sbisCounts = GetSbisOrgTotalInfo(beginDate, endDate, statDateSource);
            body.AppendLine(HtmlHelper.StatSbisFlowType(sbisCounts.InboundCount, sbisCounts.OutboundCount));

            var sbisDocTypeInfoList = GetSbisOrgDocTypes(beginDate, endDate, statDateSource);
            body.AppendLine(HtmlHelper.StatSbisOrgDocTypes(sbisDocTypeInfoList));

            var diadocDocByPeriods = GetSbisDocByPeriods(beginDate, endDate, statDateSource);
            body.AppendLine(HtmlHelper.StatSbisOrgDocPeriods(diadocDocByPeriods));
            body.AppendLine(HtmlHelper.BackToTop());
        }

        /// <summary>
        /// Each query helper creates a fresh StatFactory and passes _orgId with the given range, so
        /// no factory state is shared between calls.
        /// </summary>
        private List<StatSbisDocPeriodInfo> GetSbisDocByPeriods(DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var statFactory = new StatFactory();
            return statFactory.GetSbisDocByPeriods(_orgId, 0, 0, 0, beginDate, endDate, statDateSource);
        }
        private List<StatSbisDocTypeInfo> GetSbisOrgDocTypes(DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var statFactory = new StatFactory();
            return statFactory.GetSbisDocTypeInfoList(_orgId, beginDate, endDate, statDateSource);
        }

        private StatSbisOrgTotalInfo GetSbisOrgTotalInfo(DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var statFactory = new StatFactory();
            return statFactory.GetSbisOrgTotalInfo(_orgId, beginDate, endDate, statDateSource);
        }

        /// <summary>
        /// Follows the same three-part layout as the SBIS section, but the total is a single count
        /// and no date-source choice is passed to the queries.
        /// </summary>
        private void BuildDossierStat(StringBuilder body, DateTime beginDate, DateTime endDate)
        {
            body.AppendLine("<a id=\"dossier\"><h4 style=\"text-align: center;\">Документы, загруженные с диска</h4><br>");
            var sbisCounts = GetDossierOrgTotalInfo(beginDate, endDate);
            body.AppendLine(HtmlHelper.StatDossierTotal(sbisCounts.TotalCount));

            var sbisDocTypeInfoList = GetDossierOrgDocTypes(beginDate, endDate);
            body.AppendLine(HtmlHelper.StatDossierOrgDocTypes(sbisDocTypeInfoList));

            var diadocDocByPeriods = GetDossierDocByPeriods(beginDate, endDate);
            body.AppendLine(HtmlHelper.StatDossierOrgDocPeriods(diadocDocByPeriods));
            body.AppendLine(HtmlHelper.BackToTop());
        }

        private List<StatDossierDocPeriodInfo> GetDossierDocByPeriods(DateTime beginDate, DateTime endDate)
        {
            var statFactory = new StatFactory();
            return statFactory.GetDossierDocByPeriods(_orgId, 0, 0, 0, beginDate, endDate);
        }

        /// <summary>
        /// Follows the same layout as the SBIS section, using the Diadoc queries and their
        /// inbound/outbound totals.
        /// </summary>
        private void BuildDiadocStat(StringBuilder body, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            body.AppendLine("<a id=\"diadoc\"><h4 style=\"text-align: center;\">Документы из системы Диадок</h4><br>");

            var diadocCounts = GetDiadocOrgTotalInfo(beginDate, endDate, statDateSource);
            body.AppendLine(HtmlHelper.StatDiadocFlowType(diadocCounts.InboundCount, diadocCounts.OutboundCount));

            var diadocDocTypeInfoList = GetDiadocOrgDocTypes(beginDate, endDate, statDateSource);
            body.AppendLine(HtmlHelper.StatDiadocOrgDocTypes(diadocDocTypeInfoList));

            var diadocDocByPeriods = GetDiadocDocByPeriods(beginDate, endDate, statDateSource);
            body.AppendLine(HtmlHelper.StatDiadocOrgDocPeriods(diadocDocByPeriods));
            body.AppendLine(HtmlHelper.BackToTop());
        }

        private void GetDiadocPeriodDates(out string beginDate, out string endDate)
        {
            var statFactory = new StatFactory();
            statFactory.GetDiadocPeriodDates(_orgId, out beginDate, out endDate);
        }

        private List<StatDiadocDocPeriodInfo> GetDiadocDocByPeriods(DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var statFactory = new StatFactory();
            return statFactory.GetDiadocDocByPeriods(_orgId, 0, 0, 0, beginDate, endDate, statDateSource);
        }

        private List<StatDiadocDocTypeInfo> GetDiadocOrgDocTypes(DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var statFactory = new StatFactory();
            return statFactory.GetDiadocDocTypeInfoList(_orgId, beginDate, endDate, statDateSource);
        }

        private List<StatDossierDocTypeInfo> GetDossierOrgDocTypes(DateTime beginDate, DateTime endDate)
        {
            var statFactory = new StatFactory();
            return statFactory.GetDossierDocTypeInfoList(_orgId, beginDate, endDate);
        }

        private StatDiadocOrgTotalInfo GetDiadocOrgTotalInfo(DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var statFactory = new StatFactory();
            return statFactory.GetDiadocOrgTotalInfo(_orgId, beginDate, endDate, statDateSource);
        }

        private StatDossierOrgTotalInfo GetDossierOrgTotalInfo(DateTime beginDate, DateTime endDate)
        {
            var statFactory = new StatFactory();
            return statFactory.GetDossierOrgTotalInfo(_orgId, beginDate, endDate);
        }

        /// <summary>
        /// Looks up the organisation's name by _orgId. It is called twice per report, once for the
        /// page title and once for the header.
        /// </summary>
        private string GetOrgName()
        {
            var nsiFactory = new SubjectFactory();
            var orgName = nsiFactory.SubjectInfo(_orgId);
            // A null lookup result becomes an empty string, so the title placeholder and the
            // header still receive text.
            return orgName ?? "";
        }

        private void StatForm_Load(object sender, EventArgs e)
        {

        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        /// <summary>
        /// Opens the organisation directory in selection mode. Only an OK result updates the shown
        /// name and _orgId, so cancelling keeps the previous choice.
        /// </summary>
        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            var orgForm = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            if (orgForm.ShowDialog() == DialogResult.OK)
            {
                tbSender.Text = orgForm.SelectedOrgName;
                _orgId = orgForm.SelectedOrgId;
                // The button is enabled only here, so a report is never built before an
                // organisation has been chosen.
                btnCreateReport.Enabled = true;
            }
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Closes the form; the dates were already saved when the last report was built.
        /// </summary>
        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
