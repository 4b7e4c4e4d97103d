/*
 * Collects per-organization counters and error rows from a Diadoc document download and renders
 * them as a self-contained HTML report. Counters are summed across organizations when there is
 * more than one. It also converts a Diadoc API Organization into a SubjectDiadocRow and saves it
 * through SubjectDiadocFactory, inserting or updating depending on the presence check. Finally, it
 * builds a WinForms tree of organizations in which unlicensed or expired ones are highlighted and
 * flagged through a NodeTag, and it provides a TreeView that ignores double clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using NLog;
using System.IO;
using System.Windows.Forms;
using Diadoc.Api.Proto;

namespace QuasaNex.Download.Diadoc
{
    // Фиксируем данные по проделанной работе загрузки документов из Диадока
    public class DiadocDownloadStatistic
    {
        /// <summary>
        /// The list instance is fixed at construction, but its contents are filled from outside;
        /// the report walks it in list order, one section per entry.
        /// </summary>
        public List<DiadocDownloadStatItem> Items { get; }

        public DiadocDownloadStatistic()
        {
            this.Items = new List<DiadocDownloadStatItem>();
        }

        /// <summary>
        /// Reads the stylesheet from the Statistics\css folder under the current working directory
        /// on every call, so File.ReadAllText throws if it is missing. start and end only feed the
        /// heading and use the culture's long date pattern "D". A StringBuilder is returned so more
        /// HTML can still be appended.
        /// </summary>
        public StringBuilder BuildDownloadReportHtml(DateTime start, DateTime end)
        {
            // Создаем HTML - страницу (для этих целей будем использовать таблицы)
            string css = File.ReadAllText(Path.Combine( Environment.CurrentDirectory,"Statistics\\css\\bootstrap.min.css"));

            // The CSS is inlined in a style element, so the page renders without any external
            // file.
            var report = new StringBuilder(@"
                <style>" + css + "</style>\r\n                <h3 style=\"margin-left: 10px;\">Информация о получении из Диадок документов за период с " + start.ToString("D") + " по " + end.ToString("D") + "</h3>");

            // Each organization gets a heading, a counter table and, when it has errors, an error
            // table.
            this.Items.ForEach(ss =>
            {
                // The organization name is HTML-encoded because it is free text; the counters
                // below are integers and need no encoding.
                report.AppendLine("<h4 style=\"margin-left: 10px;\">Организация: " + System.Net.WebUtility.HtmlEncode(ss.Orgname) + "</h4>");

                // The ten header cells must stay in the same order as the ten format arguments of
                // the row below; adding a column means changing both.
                report.AppendLine(@"
                    <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                    <thead text-align: center;>
                        <th>Документов в Диадок за период</th>
                        <th>Добавлено новых</th>
                        <th>Обновлено</th>
                        <th>Не нуждаются в обновлении</th>
                        <th>Исключены по типу документа</th>
                        <th>Не завершен документооборот</th>
                        <th>Отказано в подписи</th>
                        <th>В списке исключений к получению</th>
                        <th>Не удалось получить</th>
                        <th>Превышение лимита лицензии</th>
                        </thead>");

                // Argument order maps to the headers, so TypeFiltered lands in the fifth column
                // and RequestRejected in the seventh.
                report.AppendLine(string.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td>{8}</td><td>{9}</td>",
                    ss.ExistsDocument, ss.LoadedDocument, ss.UpdatedDocument, ss.ActualDocument, ss.TypeFiltered,
                    ss.NotFinishedDocument, ss.RequestRejected, ss.FilteredDocument, ss.FailDocument, ss.OverLimitDocument));

                report.AppendLine("</table><br>");
                // The null check is needed because ErrorData has a public setter even though the
                // constructor creates an empty list; an empty list skips the error table entirely.
                if (ss.ErrorData != null && ss.ErrorData.Any())
                {
                    report.AppendLine("<h5 style=\"margin-left: 20px;\">Ошибки при загрузке документов:</h5>");
                    report.AppendLine(@"
                    <table class=""table table-striped table-danger"" style=""width:auto; margin-left: 20px;"">
                    <thead  text-align: center;>                        
                        <th>Название документа</th>
                        <th>Ошибка</th>
                        <th>EntityId</th>
                        <th>MessageId</th>
                    </thead>");
                    foreach (var er in ss.ErrorData)
                    {
                        // All four values come from error data and may contain markup characters,
                        // so each is encoded before being put in a cell.
                        report.AppendLine("<tr><td>" + System.Net.WebUtility.HtmlEncode(er.Title) + "</td><td>" + System.Net.WebUtility.HtmlEncode(er.ErrorText) + "</td><td>" + System.Net.WebUtility.HtmlEncode(er.EntityId) + "</td><td>" + System.Net.WebUtility.HtmlEncode(er.MessageId) + "</td>");
                    }

                    report.AppendLine("</table><br>");
                }

            });
            // Добавляем общий итог, если организаций много
            if (this.Items.Count > 1)
            {
                // Totals appear only with two or more organizations, since with one they would
                // repeat its row; with no items the report holds only the heading.
                report.AppendLine("<h4 style=\"margin-left: 10px;\">Итого:</h4>");

                // This table has eight columns and omits TypeFiltered and RequestRejected, which
                // appear in the per-organization tables.
                report.AppendLine(@"
                    <table class=""table table-striped table-primary"" style=""width:auto; margin-left: 20px;"">
                    <thead text-align: center;>
                        <th>Документов в Диадок за период</th>
                        <th>Добавлено новых</th>
                        <th>Обновлено</th>
                        <th>Не нуждаются в обновлении</th>
                        <th>Не завершен документооборот</th>
                        <th>В списке исключений к получению</th>
                        <th>Не удалось получить</th>
                        <th>Превышение лимита лицензии</th>
                        </thead>");

                // Each cell is a Sum over Items; for example, LoadedDocument values of 3 and 5
                // give 8.
                report.AppendLine(string.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td>",
                    this.Items.Sum(s => s.ExistsDocument),
                    this.Items.Sum(s => s.LoadedDocument),
                    this.Items.Sum(s => s.UpdatedDocument),
                    this.Items.Sum(s => s.ActualDocument),
                    this.Items.Sum(s => s.NotFinishedDocument),
                    this.Items.Sum(s => s.FilteredDocument),
                    this.Items.Sum(s => s.FailDocument),
                    this.Items.Sum(s => s.OverLimitDocument)));
                report.AppendLine("</table><br>");
            }

             return report;
        }
    }

    // Статистика загрузки по одной организации
    public class DiadocDownloadStatItem
    {
        public string Orgname { get; set; }
        public string BoxId { get; set; }
        /// <summary>
        /// All counters start at 0 and are filled from outside; each one feeds its own column of
        /// the report.
        /// </summary>
        public int ExistsDocument { get; set; }
        public int TypeFiltered { get; set; }
        public int NotFinishedDocument { get; set; }
        public int RequestRejected { get; set; }
        public int FilteredDocument { get; set; }
        public int ActualDocument { get; set; }
        public int LoadedDocument { get; set; }
        public int UpdatedDocument { get; set; }
        public int FailDocument { get; set; }
        public int OverLimitDocument { get; set; }
        /// <summary>
        /// Each entry becomes one row of the organization's error table.
        /// </summary>
        public List<DiadocDownloadStatItemError> ErrorData { get; set; }

        /// <summary>
        /// Starting with an empty list lets errors be added without a null check.
        /// </summary>
        public DiadocDownloadStatItem()
        {
            this.ErrorData = new List<DiadocDownloadStatItemError>();
        }
    }

    public class DiadocDownloadStatItemError
    {
        public string MessageId { get; set; }
        public string EntityId { get; set; }
        public string ErrorText { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// The parameter order is entityId, messageId, title, errorText, which differs from the
        /// report's column order of title, error, EntityId, MessageId, so positional arguments must
        /// follow this signature.
        /// </summary>
        public DiadocDownloadStatItemError(string entityId, string messageId, string title,  string errorText)
        {
            this.EntityId = entityId;
            this.MessageId = messageId;
            this.Title = title;
            this.ErrorText = errorText;
        }
    }
    /// <summary>
    /// Класс для работы с организациями
    /// </summary>
    public class DiadocOrganization
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Проверка наличия организации в базе QuasaNex
        /// </summary>
        /// <param name="diadocOrgId">OrgId из Диадок</param>
        /// <param name="inn"></param>
        /// <param name="kpp"></param>
        /// <returns></returns>
        public RalleRo.Data.Factories.Subject.SubjectPresence ExistDiadocOrganization(string diadocOrgId, string inn,
            string kpp = null)
        {
            // kpp defaults to null; how INN, KPP and the Diadoc id are matched is decided by the
            // factory.
            return new RalleRo.Data.Factories.Subject.SubjectDiadocFactory().ExistsDiadocOrganization(diadocOrgId, inn, kpp);
        }
        /// <summary>
        /// Сохранение организации в БД
        /// </summary>
        /// <param name="subject"></param>
        /// <returns></returns>
        public bool SaveOrganization(QuasaNex.Domain.Items.Subject.SubjectDiadocRow subject)
        {
            // save stays true unless an insert or update reports failure or an exception occurs.
            bool save = true;
            // "None" is only a label for the log message. With a null subject, subject.Inn throws
            // inside the try, the catch logs orgId as None, and the method returns false.
            var orgId = "None";
            if (subject != null)
                orgId = subject.OrgId;
            try
            {
                var exist = ExistDiadocOrganization(orgId, subject.Inn, subject.Kpp);
                // None inserts a new row; success means the factory returned a positive
                // value. NonDiadoc, Presence and NeedAppendDiadoc update instead. Any other presence
                // value leaves save as true without writing.
                if (exist == RalleRo.Data.Factories.Subject.SubjectPresence.None)
                {
                    save = new RalleRo.Data.Factories.Subject.SubjectDiadocFactory().SetDiadocSubject(subject) > 0;
                }
                else
                    if (exist == RalleRo.Data.Factories.Subject.SubjectPresence.NonDiadoc ||
                        exist == RalleRo.Data.Factories.Subject.SubjectPresence.Presence ||
                        exist == RalleRo.Data.Factories.Subject.SubjectPresence.NeedAppendDiadoc)
                {
                    save = new RalleRo.Data.Factories.Subject.SubjectDiadocFactory().UpdateDiadocSubject(subject);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the presence check or the write is logged with the orgId and
                // turned into false instead of propagating.
                _logger.Error(ex, $"Ошибка в методе SaveOrganization (orgId = {orgId})");
                save = false;
            }

            return save;
        }

        /// <summary>
        /// Получаем id организации из базы
        /// </summary>
        /// <param name="boxId">Один из ящиков </param>
        /// <returns></returns>
        public int  GetSubjectDiadoc(string boxId)
        {
            // The value for an unknown box comes from the factory; it is returned unchanged.
            var subjId = new RalleRo.Data.Factories.Subject.SubjectDiadocFactory().GetDiadocSubjectId(boxId);

            return subjId;
        }
        /// <summary>
        /// Only builds the row and writes nothing to the database; the result is the input
        /// SaveOrganization expects. master defaults to false.
        /// </summary>
        public QuasaNex.Domain.Items.Subject.SubjectDiadocRow GetSubjectRow(Organization organization, bool master = false)
        {
            // Сформируем структуру и сохраним данные по организации в БД
            var rowOrg = new QuasaNex.Domain.Items.Subject.SubjectDiadocRow
            {
                Inn = organization.Inn,
                Kpp = organization.Kpp,
                Ogrn = organization.Ogrn,
                ShortName = organization.ShortName,
                FullName = organization.FullName,
                FnsParticipantId = organization.FnsParticipantId,
                OrgId = organization.OrgId,
                IsRoaming = organization.IsRoaming,
                Master = master
            };

            // Boxes are copied field by field in their original order.
            organization.Boxes.ForEach(f =>
            {
                rowOrg.Boxes.Add(new QuasaNex.Domain.Items.Subject.DiadocBoxes
                {
                    BoxId = f.BoxId,
                    BoxIdGuid = f.BoxIdGuid,
                    Title = f.Title
                });
            });

            // Departments are copied as a flat list that keeps ParentDepartmentId, so the
            // hierarchy can be rebuilt later the way Departs does.
            organization.Departments.ForEach(d =>
            {
                rowOrg.Departments.Add(new QuasaNex.Domain.Items.Subject.DiadocDepartmens
                {
                    DepartmentId = d.DepartmentId,
                    ParentDepartmentId = d.ParentDepartmentId,
                    Kpp = d.Kpp,
                    Name = d.Name,
                    Abbreviation = d.Abbreviation
                });
            });
            return rowOrg;
        }
    }
    /// <summary>
    /// Строим дерево организаций
    /// </summary>
    public class OrgTree
    {
        /// <summary>
        /// The static logger is shared by all OrgTree instances.
        /// </summary>
        internal readonly static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Строим дерево организаций диалогового окна загрузки
        /// </summary>
        /// <param name="subjectList">Организации из Диадок</param>
        /// <param name="lics">Организации, для которых есть лицензии</param>
        /// <returns></returns>
        internal TreeNode BuildOrgTree(List<QuasaNex.Domain.Items.Subject.SubjectDiadocRow> subjectList, List<QuasaNex.Domain.Items.License.LicenseScheme> lics)
        {
            // The root stands for all organizations: it starts checked, has an empty OrgId and is
            // always checkable.
            TreeNode nodesOrgs = new TreeNode("Организации-подразделения в Диадок")
            {
                Checked = true,
                Tag = new NodeTag
                {
                    OrgId = String.Empty,
                    CanChecked = true
                }
            };
            // Строим дерево. Корновой элемент - ВСЕ доступные

            foreach (var subj in subjectList)
            {
                // Licenses are matched by INN only; KPP is ignored, so every subject with the same
                // INN shares a license.
                var exist = lics.Any(a => a.Inn == subj.Inn);
                // Logs the subject INN, then every license INN, each prefixed with '%'; for
                // subject A and licenses A and B the text is "A#%A%B".
                _logger.Info(subj.Inn + "#" + lics.Aggregate(string.Empty, (o, e) => o += '%' + e.Inn));

                var tag = new NodeTag
                {
                    OrgId = subj.OrgId,
                    CanChecked = exist
                };

                // Licensed organizations start checked; unlicensed ones start unchecked and are
                // not checkable.
                TreeNode nodes = new TreeNode(subj.ShortName)
                {
                    Tag = tag,
                    Checked = exist
                };
                // Если лицензии нет - не даем возможность выбора
                if (!exist)
                {
                    // Выделим, что нет лицензии
                    nodes.BackColor = Color.PaleTurquoise;
                    nodes.ToolTipText = "Отсутствует действующая лицензия";
                }
                else
                {
                    // Проверим дату истечения
                    var dmax = lics.Where(w => w.Inn == subj.Inn).Select(s => s.ValidToDate).Max();
                    // The latest ValidToDate among the INN's licenses decides, and a license
                    // ending today already counts as expired. If one license ended yesterday and
                    // another runs to next month, the node stays checkable.
                    if (dmax <= DateTime.Today)
                    {
                        // A new tag replaces the one from the initializer so that CanChecked
                        // becomes false, while OrgId is kept.
                        nodes.Tag = new NodeTag
                        {
                            OrgId = subj.OrgId,
                            CanChecked = false
                        };
                        // Выделим, что нет лицензии
                        nodes.BackColor = Color.PaleTurquoise;
                        nodes.ForeColor = Color.IndianRed;
                        nodes.ToolTipText = "Истек срок действия " + dmax.ToShortDateString() + " лицензии";
                    }
                }

                // Every subject becomes a direct child of the root; departments are not added
                // here.
                nodesOrgs.Nodes.Add(nodes);
            }

            return nodesOrgs;
        }
        /// <summary>
        /// Собираем подразделения
        /// </summary>
        /// <param name="departs"></param>
        /// <param name="departmentId"></param>
        /// <returns></returns>

        private TreeNode Departs(List<QuasaNex.Domain.Items.Subject.DiadocDepartmens> departs, string departmentId)
        {
            // FirstOrDefault returns null for an unknown departmentId, and the next lines then
            // throw NullReferenceException.
            var depart = departs.FirstOrDefault(f => f.DepartmentId == departmentId);
            var tag = new NodeTag
            {
                OrgId = depart.DepartmentId,
                CanChecked = true
            };
            TreeNode nodes = new TreeNode(depart.Name) { Tag = tag };

            // Children are the departments whose ParentDepartmentId equals this id, so recursion
            // depth follows the hierarchy depth; a parent cycle would recurse without end.
            foreach (var d in departs.Where(w => w.ParentDepartmentId == departmentId))
            {
                nodes.Nodes.Add(Departs(departs, d.DepartmentId));
            }
            return nodes;
        }
    }
    /// <summary>
    /// A TreeView that drops double-click messages before the base control sees them.
    /// </summary>
    class MyTreeView : TreeView
    {
        protected override void WndProc(ref Message m)
        {
            // Подавляем двойной щелчок мыши (WM_LBUTTONDBLCLK)
            if (m.Msg == 0x0203)
            {
                // The message is swallowed without calling base.WndProc, so the TreeView's own
                // double-click handling never runs.
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }
    }
    // Служебный класс для выделения компаний, которые не имеют лицензии
    public class NodeTag
    {
        /// <summary>
        /// The root node uses an empty string, while organization and department nodes carry their
        /// Diadoc id.
        /// </summary>
        public string OrgId { get; set; }
        /// <summary>INN and KPP of the organization of the node (the SBIS download tree).</summary>
        public string Inn { get; set; }
        public string Kpp { get; set; }
        /// <summary>
        /// It is false for organizations with no license or only expired licenses; the root and
        /// department nodes set it to true.
        /// </summary>
        public bool CanChecked { get; set; }
    }
}
