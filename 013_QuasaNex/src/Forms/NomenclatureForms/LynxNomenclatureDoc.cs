/*
 * Loads one nomenclature section by id, shows its year, organization, index and department, and
 * lets the user search for documents for that section within a chosen date range and from chosen
 * sources. Each search result becomes a ticked NomencDocToAdd row, filled in with counteragent and
 * general document type names, and is bound to the grid. DocumentToAdd holds the full result of
 * the last search, while bindingSource.DataSource holds the rows the grid currently shows. A popup
 * counteragent list can narrow the shown rows. The apply button writes the ticked shown rows into
 * the section and drops them from both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using NLog;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Extensions;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.UserControls;

namespace QuasaNex.Forms.NomenclatureForms
{
    public partial class LynxNomenclatureDoc : Form
    {

        #region Constructors
        /// <summary>
        /// NomencId must be set before Init, because Init fetches the section by it and then writes
        /// the labels created by InitializeComponent.
        /// </summary>
        public LynxNomenclatureDoc(int nomencId)
        {
            InitializeComponent();
            NomencId = nomencId;
            Init();
        }
        #endregion Constructors

        #region Fields
        /// <summary>
        /// Its DataSource is replaced with whichever list the grid shows. The check, clear and
        /// filter handlers read it back as BindingList&lt;NomencDocToAdd&gt; and do nothing while
        /// it is anything else, as before the first search.
        /// </summary>
        private BindingSource bindingSource;

        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private BindingList<NomencDocToAdd> documentToAdd = new BindingList<NomencDocToAdd>();


        /// <summary>
        /// One entry per distinct counteragent in the last search. Selected marks the ones picked
        /// in the popup filter; each search rebuilds the list with every Selected set to false.
        /// </summary>
        private List<(int Id, string Name, bool Selected)> _argsCounter = new List<(int Id, string Name, bool Selected)>();
        #endregion

        #region Properties
        public int NomencId { get; }

        /// <summary>
        /// Set in Init; the year search mode reads its Year.
        /// </summary>
        NomenclatureRow Nomenc { get; set; }

        /// <summary>
        /// Only the setter updates buttonApply, so the button follows the count when a new list is
        /// assigned, not when the list is changed in place.
        /// </summary>
        internal BindingList<NomencDocToAdd> DocumentToAdd
        {
            get => documentToAdd;
            private set
            {
                documentToAdd = value;
                buttonApply.Enabled = documentToAdd.Count > 0;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads the section, shows its details and a note on whether it has a filling rule; any
        /// exception is logged and reported in a message box, and the form stays open.
        /// </summary>
        private void Init()
        {
            dataGridView.AutoGenerateColumns = false;

            try
            {
                bindingSource = new BindingSource();
                // A new BindingSource has no data source yet, so the grid starts empty.
                dataGridView.DataSource = bindingSource.DataSource;

               Nomenc = new NomenclatureFactory().FetchNomenclatureList(new[] { NomencId })?.FirstOrDefault();

                // With no section found, the form closes and the labels keep their designer text.
                if (Nomenc == null)
                {
                    Close();
                    return;
                }

                // A missing FillingRules string is treated as an empty rule; the rule only decides
                // which sentence is added to labelInfo.
                var rule = Nomenc.FillingRules != null ? JsonConvert.DeserializeObject<FilingRuleObject>(Nomenc.FillingRules) : new FilingRuleObject();

                labelInfo.Text =
                    $"Будет произведен поиск документов для добавления в указанный раздел номенклатуры дел с использованием правила.\n{(rule.IsEmpty() ? "Отсутствует правило с дополнительными условиями" : "Имеется правило с дополнительными условиями")}.";

                labelYear.Text = labelYearExt.Text = Nomenc.Year.ToString();
                labelOrg.Text = Nomenc.DisplayOrgName;
                labelIdx.Text = Nomenc.IndexNmc + " - " + Nomenc.Name;
                // A null or empty department name is shown as "нет".
                labelDep.Text = string.IsNullOrEmpty(Nomenc.DisplayDepartName) ? "нет" : Nomenc.DisplayDepartName ?? "";

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                MessageBox.Show("Ошибка при получении сведений о разделе номенклатуры.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void radioButtonInterval_CheckedChanged(object sender, EventArgs e)
        {
            // The event fires both when this button gains and loses its check, so the pickers are
            // enabled only while the interval mode is chosen.
            dateTimePickerClientEdoBegin.Enabled = dateTimePickerClientEdoEnd.Enabled = (sender as RadioButton).Checked;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the search criteria from the date mode, sources and the all-documents flag,
        /// fetches matching documents, then resolves names and binds the result.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Starts from DateTime defaults and an empty flow list, which stay in place if no date
            // mode is checked.
            var criteria = new NomencCriteria{BeginDate = new DateTime(), EndDate = new DateTime(),Flows = new List<FlowType>()};

            if (radioButtonToday.Checked)
            {
                criteria.BeginDate = DateTime.Today;
                // Covers the whole day: today 00:00:00 to 23:59:59.
                criteria.EndDate = DateTime.Today.AddDays(1).AddSeconds(-1);
            }
            else if (radioButtonQuarta.Checked) // currentQuarter
            {
                criteria.BeginDate = DateTime.Today.GetFirstDateOfCurrentQuarter();
                criteria.EndDate = DateTime.Today.GetLastDateOfCurrentQuarter();
            }
            else if (radioButtonYear.Checked) // Year
            {
                criteria.BeginDate = new DateTime(Nomenc.Year, 1, 1);
                // For year Y this gives Y-01-01 00:00:00 to Y-12-31 23:59:59.
                criteria.EndDate = new DateTime(Nomenc.Year + 1, 1, 1).AddSeconds(-1);
            }
            else if (radioButtonInterval.Checked)
            {
                // The Custom format with a blank custom string, set in the designer, is read as no
                // date chosen. An open start becomes DateTime.MinValue and an open end becomes 1
                // January a hundred years after this year. A chosen end date covers its whole day.
                criteria.BeginDate = dateTimePickerClientEdoBegin.Format == DateTimePickerFormat.Custom ? new DateTime() : dateTimePickerClientEdoBegin.Value.Date;
                criteria.EndDate = dateTimePickerClientEdoEnd.Format == DateTimePickerFormat.Custom ? new DateTime(DateTime.Today.Year + 100, 1, 1) : dateTimePickerClientEdoEnd.Value.Date.AddDays(1).AddSeconds(-1);
            }

            // Each ticked source adds its flow type; with none ticked the list is sent empty.
            if (checkBoxDiadoc.Checked)
            {
                criteria.Flows.Add(FlowType.Diadoc);
            }

            if (checkBoxSbis.Checked)
            {
                criteria.Flows.Add(FlowType.Sbis);
            }

            if (checkBoxScan.Checked)
            {
                criteria.Flows.Add(FlowType.Scan);
            }

            criteria.AllDocument = checkBoxAllDoc.Checked;

            Cursor = Cursors.WaitCursor;

            DocumentToAdd.Clear();

            // A null document list means the search produced nothing to show; only the returned
            // message is displayed and the cleared list remains.
            var (message, documents) = new NomenclatureFactory().FetchDocumentsForNomenc(NomencId, criteria);

            if (documents == null)
            {
                Cursor = DefaultCursor;
                MessageBox.Show(message, "Поиск документов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Distinct counteragent ids let all subjects be fetched in one call.
            var ids = documents
                .Where(w => w.CounteragentId != null)
                .Select(s => s.CounteragentId.Value)
                .Distinct()
                .ToArray();

            var subjects = new SubjectFactory().GetSubjectList(ids, true);

            var types = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

            // Every found row starts ticked. When no subject matches, the ?. chain stops before
            // TrimOrgPrefix and the counteragent name stays null; the document type name is null
            // likewise when no type matches.
            DocumentToAdd = documents.Aggregate(new BindingList<NomencDocToAdd>(), (o, a) =>
            {
                // Every found row starts ticked.
                var docView = new NomencDocToAdd
                {
                    DocFlowId = a.DocFlowId,
                    Checked = true,
                    DocFlowType = a.DocFlowType,
                    DocName = a.DocName,
                    CounteragentId = a.CounteragentId,
                    CounteragentName = subjects.FirstOrDefault(f => f.Id == a.CounteragentId)?.ShortName
                        .TrimOrgPrefix(),
                    IncludingState = a.IncludingState,
                    InclidingStateName = a.IncludingState.GetDescription(),
                    GeneralDocTypeName = types.FirstOrDefault(f => f.Id == a.GeneralDocTypeId)?.Name,
                    Direction = a.Direction
                };
                o.Add(docView);
                return o;
            }).ToSortableBindingList();

            labelInfo.Text = documents?.Count > 0
                ? $"По условиям поиска найдено {documents?.Count} документов(а).\nСледует проверить отметки для включения документов в раздел номенклатуры." 
                : $"По заданным условиям не найдены документы для включения в раздел номенклатуры.";

            // Setting null first makes the grid drop its old binding before the new list is
            // attached.
            dataGridView.DataSource = null;
            dataGridView.DataSource = bindingSource.DataSource = DocumentToAdd;

            // Distinct compares id and name together. Names come from one subject lookup per id,
            // so this yields one entry per counteragent.
            _argsCounter.Clear();
            DocumentToAdd
                .Where(w => w.CounteragentId != null)
                .Select(s => new { s.CounteragentId, s.CounteragentName }).Distinct().ToList()
                .ForEach(fe => _argsCounter.Add((fe.CounteragentId.Value, fe.CounteragentName, false)));

            Cursor = DefaultCursor;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            new NomenclatureEditForm(NomencId, false).ShowDialog();
        }

        /// <summary>
        /// Opens the viewer that matches the row's source; any other flow type opens nothing.
        /// </summary>
        private void dataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var document = dataGridView.CurrentRow?.DataBoundItem as NomencDocToAdd;
            if (document == null)
            {
                return;
            }

            if (document.DocFlowType == FlowType.Diadoc)
            {
                new QuasaNex.Forms.DiadocForms.DiadocDocForm(document.DocFlowId, false).ShowDialog();
            }

            if (document.DocFlowType == FlowType.Scan)
            {
                new QuasaNex.DossierForms.DossierDocForm(document.DocFlowId, false).ShowDialog();
            }

            if (document.DocFlowType == FlowType.Sbis)
            {
                new QuasaNex.Forms.Sbis.SbisDocForm(document.DocFlowId).ShowDialog();
            }
        }

        /// <summary>
        /// Применить отображаемый набор документов для добавления в раздел номенклатуры.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            bindingSource.EndEdit();

            // Reads the rows the grid shows, so under a counteragent filter only visible ticked
            // rows are added.
            var docView = dataGridView.Rows.Cast<DataGridViewRow>().Select(s => s.DataBoundItem as NomencDocToAdd).ToList();

            var documents = docView.Where(w => w.Checked).ToList();

            if (MessageBox.Show($"Добавить {documents.Count} документ в раздел номенклатуры?", "Добавление документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            var story = new NomenclatureStoryFactory();

            foreach (var document in documents)
            {
                // A document already in a section is first removed from it before being set into
                // this one.
                if (document.IncludingState != InclusiveDoc.None)
                {
                    story.RemoveNomeclatureDoc(document.DocFlowId);
                }

                story.SetNomenclature(new NomenclatureStoryRow
                {
                    DocFlowId = document.DocFlowId,
                    NomenclatureId = NomencId,
                    InDate = DateTime.Now,
                    Remark = "Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                    UserId = SecContext.Obj.CurrentUser.UserId
                }, checkBoxAllDoc.Checked);
            }

            //// Очищаем список добавляемых документов от добавленных.
            DocumentToAdd = documentToAdd.Except(documents).ToSortableBindingList();

            // The grid is rebound to the shown rows minus those just added, keeping any
            // counteragent filter in effect.
            dataGridView.DataSource = null;
            dataGridView.DataSource = bindingSource.DataSource = docView.Except(documents).ToSortableBindingList();
            dataGridView.Refresh();

            labelInfo.Text = $"Добавлено {documents.Count} документов в раздел номенклатуры.";

            MessageBox.Show($"Добавлено {documents.Count} документов в раздел номенклатуры.", "Добавление документов", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Отметить все документы списка.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            // Acts only on the shown list, so under a filter the hidden rows keep their ticks.
            var source = bindingSource.DataSource as BindingList<NomencDocToAdd>;

            if (source == null)
            {
                return;
            }

            foreach (var nomencDocToAdd in source)
            {
                nomencDocToAdd.Checked = true;
            }

            bindingSource.EndEdit();
            dataGridView.Refresh();
        }

        /// <summary>
        /// Отменить отметки включения документов в раздел.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearCheck_Click(object sender, EventArgs e)
        {
            // Same as btnCheckAll_Click but clears the ticks on the shown rows.
            var source = bindingSource.DataSource as BindingList<NomencDocToAdd>;

            if (source == null)
            {
                return;
            }

            foreach (var nomencDocToAdd in source)
            {
                nomencDocToAdd.Checked = false;
            }

            bindingSource.EndEdit();
            dataGridView.Refresh();
        }

        /// <summary>
        /// Opens the counteragent popup as a child control. The button stays disabled until the
        /// popup reports back, which stops a second popup from opening.
        /// </summary>
        private void buttonFilterCounter_Click(object sender, EventArgs e)
        {
            buttonFilterCounter.Enabled = false;
            buttonFilterCounter.Focus();

            var truc = new CounteragentCheckedList(_argsCounter);
            // Places the popup 3 pixels under the button, with right edges aligned, and stretches
            // it toward the form bottom. For example, top 195 and height 23 put the popup top at
            // 221.
            truc.Top = buttonFilterCounter.Top + buttonFilterCounter.Height + 3;
            truc.Height = Height - buttonFilterCounter.Bottom - 45;
            truc.Left = (buttonFilterCounter.Left + buttonFilterCounter.Width) - truc.Width;
            truc.ItemsHasBeenChecked += Truc_ItemsHasBeenSelected;
            Controls.Add(truc);
            truc.Show();
            truc.BringToFront();
            truc.Focus();
        }

        /// <summary>
        /// The popup is removed and the button re-enabled whatever the result; only OK changes the
        /// filter.
        /// </summary>
        void Truc_ItemsHasBeenSelected(object sender, CounteragentCheckedItemEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                var source = bindingSource.DataSource as BindingList<NomencDocToAdd>;

                if (source == null)
                {
                    return;
                }
                
                // Copies ticks from the shown rows into the full list, matched by DocFlowId.
                foreach (var item in source)
                {
                    var dest = DocumentToAdd.FirstOrDefault(f => f.DocFlowId == item.DocFlowId);
                    if (dest != null)
                    {
                        dest.Checked = item.Checked;
                    }
                }

                // Keeps the popup's selection so the next popup opens with it.
                _argsCounter = e.Counters;

                // With nothing selected the filter is off: the full list is shown and the button
                // reads "ФК"; otherwise only rows of the selected counteragents are shown and a
                // check mark is added to the text.
                var disable = e.Counters.Count(c => c.Selected) == 0;

                var ids = (from c in _argsCounter
                           where c.Selected
                           select c.Id).ToArray();
                // Rows without a counteragent never pass the filter.
                var view = ((from bnd in DocumentToAdd
                             where ids != null && bnd.CounteragentId != null && ids.Contains(bnd.CounteragentId.Value)
                             select bnd)).ToSortableBindingList();

                dataGridView.DataSource = null;
                dataGridView.DataSource = bindingSource.DataSource = disable ? DocumentToAdd : view;

                buttonFilterCounter.Text = $"ФК{(disable ? "" : " √")}";
            }
            Controls.Remove(sender as Control);
            buttonFilterCounter.Enabled = true;
        }

        #endregion
    }
}
