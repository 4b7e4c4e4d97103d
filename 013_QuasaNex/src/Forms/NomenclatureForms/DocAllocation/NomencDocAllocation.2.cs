/*
 * Loads every nomenclature section with its filing rule, plus organizations, departments and
 * document types, then lets the user narrow the view step by step and inspect one section's rule:
 * its document types, file-name masks and KND codes. Changing the year refills organizations,
 * changing the organization refills departments and rebuilds the section tree, checking a
 * department rebuilds the section tree, and checking a section redraws the rule view. dictRules,
 * keyed by section Id, is the shared rule cache read by the rule view, the conflict check and the
 * undistributed-document count. Each tree's AfterCheck handler detaches itself while it unchecks
 * every other node, so only one node stays checked.
 */
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.CommonForms;
using Newtonsoft.Json;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.OrganizationInfoRepository;
using RalleRo.Data.OrganizationInfoRepository.Models;
using QuasaNex.Forms.FormalizedForms;
using QuasaNex.Domain.Subject;
using QuasaNex.Utilite;
using RENBERIO.QuasaNex.DomainLogic.Document;
using RENBERIO.QuasaNex.DomainLogic.Document.Model;

namespace QuasaNex.Forms.NomenclatureForms.DocAllocation
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public partial class NomencDocAllocation : Form
    {
        /// <summary>
        /// All sections loaded at Load; the year, organization and department views are filtered
        /// from this list.
        /// </summary>
        private List<NomenclatureRow> _nomencList;
        private List<GeneralDepart> _allDeps;
        /// <summary>
        /// Departments offered in the department tree, narrowed by the document-source radio
        /// buttons; at Load it is the same list object as _allDeps.
        /// </summary>
        private List<GeneralDepart> _selectedDeps;
        private List<SubjectRow> _myOrgs;
        private List<NomenclatureRow> _currentNomencList;
        private List<GeneralDocType> _allTypes;

        /// <summary>
        /// Sections currently shown in treeViewNomenc; buttonCheckFor_Click checks conflicts only
        /// among these.
        /// </summary>
        private List<NomenclatureRow> _depNomenc = new List<NomenclatureRow>();

        //Фильтры по правилам распределения для номенклатур дел
        private Dictionary<int, FilingRuleObject> dictRules = new Dictionary<int, FilingRuleObject>();

        public NomencDocAllocation()
        {
            InitializeComponent();
        }

        private void NomencDocAllocation_Load(object sender, EventArgs e)
        {
            _nomencList = new NomenclatureFactory().FetchNomenclatureList();
            // Each FillingRules JSON string is deserialized once; a null string becomes a new
            // empty FilingRuleObject. ToDictionary throws if two rows share an Id.
            dictRules =
                _nomencList.ToDictionary(
                    d => d.Id,
                    d => d.FillingRules == null ? new FilingRuleObject() : JsonConvert.DeserializeObject<FilingRuleObject>(d.FillingRules)
                );

            if (_nomencList.Count == 0)
            {
                MessageBox.Show("Не найдены разделы номенклатуры дел. Работа с режимом будет прекращена.", "Разделы номенклатуры дел",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }

            // Only master subjects that own at least one section are kept;
            // comboBoxYear_SelectedIndexChanged narrows this again to the chosen year.
            var orgs = _nomencList.Select(x => x.SubjectId).Distinct().ToArray();
            _myOrgs = new SubjectFactory().GetMasterSubjectList().Where(w=>orgs.Contains(w.Id)).ToList();

            _selectedDeps = _allDeps =  new GeneralDepartmentFactory().FetchGeneralDepartmentsList();
            _allTypes = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

            // Years are distinct and sorted newest first, so index 0 is the latest; rows with
            // years 2022, 2024, 2024 give items 2024, 2022. Setting SelectedIndex raises the year
            // handler, which starts the whole chain of refills.
            _nomencList.OrderByDescending(o => o.Year).Select(x => x.Year).Distinct().ToList().ForEach(f => comboBoxYear.Items.Add(f));
            comboBoxYear.SelectedIndex = 0;
            treeViewDepart.Focus();

            toolTip1.SetToolTip(buttonDistrDoc, "Поиск нераспределенных по разделам номенклатуры дел документов");
            toolTip1.SetToolTip(buttonCheckFor, "Проверка непротиворечивости правил включения документов подразделения в разделы номенклатуры дел");
        }

        private void comboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items were added as boxed ints, so the unboxing cast matches them.
            int year = (int)comboBoxYear.SelectedItem;
            _currentNomencList = _nomencList.Where(w => w.Year == year).ToList();

            var orgs = _currentNomencList.Select(x => x.SubjectId).Distinct().ToArray();
            _myOrgs = new SubjectFactory().GetMasterSubjectList().Where(w => orgs.Contains(w.Id)).ToList();

            comboBoxOrg.Items.Clear();
            _myOrgs.ForEach(f => comboBoxOrg.Items.Add(f.ShortName));
            // Setting the index raises comboBoxOrg_SelectedIndexChanged, which fills the
            // department and section trees.
            comboBoxOrg.SelectedIndex = 0;
        }

        private void comboBoxOrg_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // ElementAtOrDefault yields null for index -1, so the handler does nothing while no
            // organization is selected.
            var org = _myOrgs.ElementAtOrDefault(comboBoxOrg.SelectedIndex);
            if (org == null) return;

            treeViewDepart.Nodes.Clear();
            // The head node has no Tag, so checking it gives a null department Id, which selects
            // sections whose DepartamentId is null.
            if(radioButtonDiadoc.Checked)
                treeViewDepart.Nodes.Add("Головное подразделение");

            foreach (var dep in _selectedDeps)
                if (dep.SubjectId == org.Id)
                    treeViewDepart.Nodes.Add(new TreeNode(dep.Name){Tag = dep.Id});

            // The default null depId shows the head-level sections first; checking TopNode then
            // raises treeViewDepart_AfterCheck, which rebuilds the tree for that node.
            BuildNomencTree(org);
            if (treeViewDepart.TopNode != null)
                treeViewDepart.TopNode.Checked = true;
        }

        private void BuildNomencTree(SubjectRow org, int? depId = null)
        {
            // depId is compared with ==, so null matches only sections with no department.
            _depNomenc = _nomencList.Where(w => w.Year == (int)comboBoxYear.SelectedItem && w.SubjectId == org.Id && w.DepartamentId == depId).ToList();
            treeViewNomenc.Nodes.Clear();
            foreach (var ss in _depNomenc.OrderBy(o => o.Name))
            {
                // b is true only when a cached rule exists and is empty; every other node gets the
                // highlight colour. Each pass also redraws the rule view, so checking TopNode
                // afterwards is what leaves the first section's rule on screen.
                bool b = dictRules.TryGetValue(ss.Id, out var rule) && rule.IsEmpty();
                treeViewNomenc.Nodes.Add(new TreeNode(ss.IndexNmc + " " + ss.Name){Tag = ss.Id, BackColor = !b ? SystemColors.GradientActiveCaption : Color.Transparent });
                BuildRuleView(rule);
            }
            // The check button is disabled when the chosen department has no sections.
            buttonCheckFor.Enabled = treeViewNomenc.Nodes.Count > 0;
            if (treeViewNomenc.TopNode != null)
                treeViewNomenc.TopNode.Checked = true;
        }

        /// <summary>
        /// Redraws the rule panel from one rule; rule must be non-null because Types and FileNames
        /// are read directly.
        /// </summary>
        private void BuildRuleView(FilingRuleObject rule)
        {
            
            treeViewDocType.Nodes.Clear();
            treeViewDocType.BeginUpdate();
            foreach (var st in _allTypes.OrderBy(o => o.Name))
            {
                bool b = rule.Types.Contains(st.Id);
                // Checked is set before the node joins the tree, so treeViewDocType_AfterCheck is
                // not raised and several types can show as checked at once.
                treeViewDocType.Nodes.Add(new TreeNode(st.Name){Tag = st.Id, Checked = b});
            }
            treeViewDocType.EndUpdate();

            // Both boxes are cleared first so masks and KND codes from the previous section do not
            // remain.
            richTextBoxFileName.Text = richTextBoxKnd.Text = string.Empty;
            foreach (var fn in rule.FileNames)
                richTextBoxFileName.AppendText(fn + "\n");

            // Knd may be null, in which case the KND box stays empty.
            if (rule.Knd != null)
                foreach (var fn in rule.Knd)
                    richTextBoxKnd.AppendText(fn + "\n");
        }

        private void treeViewDepart_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var org =  _myOrgs.ElementAtOrDefault(comboBoxOrg.SelectedIndex);
            if(org == null) return;

            var cur = sender as TreeView;
            if (cur == null) return;
            // Detaching stops the unchecking loop below from re-entering this handler for every
            // node it changes.
            cur.AfterCheck -= treeViewDepart_AfterCheck;
            try
            {
                cur.Nodes.Descendants().ToList().ForEach(n => { if (!ReferenceEquals(n, e.Node)) n.Checked = false; });
                // Tag holds the department Id, or null for the head node.
                int? depId = (int?) e.Node.Tag;
                BuildNomencTree(org, depId);
            }
            finally
            {
                // Reattaching in finally keeps the handler wired even if rebuilding throws;
                // selecting e.Node raises AfterSelect, which sets it checked.
                cur.AfterCheck += treeViewDepart_AfterCheck;
                cur.SelectedNode = e.Node;
            }
        }

        private void treeViewNomenc_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var cur = sender as TreeView;
            if (cur == null) return;
            cur.AfterCheck -= treeViewNomenc_AfterCheck;
            try
            {
                cur.Nodes.Descendants().ToList().ForEach(n =>{ if (!ReferenceEquals(n, e.Node)) n.Checked = false; });
                // Tag holds the section Id, which is the key into dictRules.
                dictRules.TryGetValue((int) e.Node.Tag, out var rule);
                BuildRuleView(rule);
            }
            finally
            {
                cur.AfterCheck += treeViewNomenc_AfterCheck;
                cur.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Shared by the Diadoc, KIAS and Kontur.Extern buttons. The branch follows the sender, not
        /// its Checked value, and CheckedChanged is raised for both the button losing the check and
        /// the one gaining it.
        /// </summary>
        private void radioButtonDiadoc_CheckedChanged(object sender, System.EventArgs e)
        {
            var b = sender as RadioButton;
            if (b == radioButtonDiadoc)
            {
                _selectedDeps = _allDeps;
            }
            else if (b == radioButtonKias)
            {
                // Keeps the departments for which FlowType.Inbox.IsInMask accepts their
                // FlowAttitude.
                _selectedDeps = _allDeps.Where(w => FlowType.Inbox.IsInMask(w.FlowAttitude)).ToList();
            }
            else if (b == radioButtonExtern)
            {
                _selectedDeps = _allDeps.Where(w=> FlowType.ExternInbox.IsInMask(w.FlowAttitude)).ToList();
            }

            // Rebuilds the department tree for the current organization with the new filter; the
            // head node appears only in Diadoc mode.
            comboBoxOrg_SelectedIndexChanged(treeViewDepart, new EventArgs());
        }

        private void buttonCheckFor_Click(object sender, EventArgs e)
        {
            var nomenc = _depNomenc.Select(id => id.Id).ToArray();
            // The selected department node supplies the Id; for the head node it is null, so dName
            // is null and the message shows no name.
            int? depId = (int?) treeViewDepart.SelectedNode.Tag;
            var dName = _allDeps.FirstOrDefault(f => f.Id == depId)?.Name;
            var chRule = dictRules.Where(w => nomenc.Contains(w.Key)).ToList();
            string Format(NomenclatureRow t)
            {
                // The null-conditional operators make a section that is not found print as a
                // single space.
                return t?.IndexNmc + " " + t?.Name;
            }

            var list = new NomencRulesCheck().RuleConflicts(chRule);
            var viewB = new StringBuilder();
            if (list.Count() == 0)
                viewB.AppendLine("Проверка заданых правил в разделах номенклатуры дел подразделения " + dName +
                                 " не выявила конфликтов заполнения.");
            else
                viewB.AppendLine("Проверка заданых правил в разделах номенклатуры дел подразделения " + dName +
                             " выявила следующие конфликты в заполнении:\n");

            // Conflict entries with no shared file names, types or KND codes are skipped.
            foreach (var conf in list)
                if (conf.FileNames.Count() != 0 || conf.Types.Count() != 0 || conf.Knds.Count() != 0)
                {
                    viewB.AppendLine();
                    viewB.AppendLine("Для разделов " + Format(_nomencList.FirstOrDefault(f => f.Id == conf.Key1)) + " и " +
                                         Format(_nomencList.FirstOrDefault(f => f.Id == conf.Key2)) + ":");
                    viewB.AppendLine();

                    foreach (var type in conf.Types)
                        viewB.AppendLine("Совпадает тип документов " + _allTypes.FirstOrDefault(f => f.Id == type)?.Name);

                    foreach (var knd in conf.Knds)
                        viewB.AppendLine("Совпадает указание КНД документов " + knd);

                    if(conf.FileNames.Count() > 0)
                        viewB.AppendLine("Kонфликты определения масок наименований документов " + conf.FileNames.Aggregate(string.Empty, (o, a) => o + " " + a + ";"));
                    viewB.AppendLine();
                }

            if (viewB.Length == 0)
                viewB.AppendLine("Проверка заданых правил в разделах номенклатуры дел подразделения не выявила конфликтов заполнения.");

            TextView viewer = new TextView("Проверка заданых правил в разделах номенклатуры дел подразделения", viewB.ToString());
            viewer.ShowDialog();
        }

        private void groupBoxSymbol_Resize(object sender, EventArgs e)
        {
            // Integer division comes first: a height of 329 gives 329 / 5 = 65, times 2 = 130.
            richTextBoxKnd.Height = groupBoxSymbol.Height / 5 * 2; // 40% высоты
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void buttonInfo_Click(object sender, EventArgs e)
        {
           // Shows the mask syntax help text held in NomencRulesCheck.MaskRuleExt.
           TextView dlg = new TextView("Правила задания масок для имен документов", NomencRulesCheck.MaskRuleExt);
            dlg.ShowDialog();
        }

        /// <summary>
        /// After the edit dialog returns OK, the section is fetched again and its cached rule in
        /// dictRules is replaced. The node is then recoloured, and the nomenclature AfterCheck
        /// handler is called directly to redraw the rule panel.
        /// </summary>
        private void treeViewNomenc_DoubleClick(object sender, EventArgs e)
        {
            if (treeViewNomenc.SelectedNode == null) return;
            int nomId = (int) treeViewNomenc.SelectedNode.Tag;
            var dialog = new NomenclatureEditForm(nomId, true);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var nomenclature = new NomenclatureFactory().FetchNomenclatureList(nomId).FirstOrDefault();
                var rule = nomenclature.FillingRules == null ? new FilingRuleObject() : JsonConvert.DeserializeObject<FilingRuleObject>(nomenclature.FillingRules);

                dictRules[nomId] = rule;
                TreeViewEventArgs newE = new TreeViewEventArgs(treeViewNomenc.SelectedNode, TreeViewAction.Unknown);
                treeViewNomenc.SelectedNode.BackColor = !rule.IsEmpty() ? SystemColors.GradientInactiveCaption : Color.Transparent;
                treeViewNomenc_AfterCheck(treeViewNomenc, newE);
            }
        }

        /// <summary>
        /// For each department of the current organization, counts the chosen year's sections and
        /// leaves out any section that is in a conflict pair or has an empty rule. The remaining
        /// section Ids go to DocumentProcessing.Process. Example: five sections, conflicts (1,2)
        /// and (2,3), and section 4 empty gives ruleConfl {1,2,3}, rez {5}, and an agreed count of
        /// 5 - 3 - 1 = 1.
        /// </summary>
        private async void buttonDistrDoc_ClickAsync(object sender, EventArgs e)
        {
            var curOrg = _myOrgs.ElementAtOrDefault(comboBoxOrg.SelectedIndex);

            System.Text.StringBuilder builder = new System.Text.StringBuilder($"Выборка еще не распределенных по разделам номенклатуры дел документов для {curOrg.ShortName} за {comboBoxYear.SelectedItem} год");
            builder.AppendLine();

            foreach (var dep in _allDeps.Where(w => w.SubjectId == curOrg.Id))
            {
                var depNmc = _nomencList.Where(w => w.DepartamentId == dep.Id && w.Year == (int) comboBoxYear.SelectedItem).ToList();
                var nomIds = depNmc.Select(id => id.Id).ToArray();
                var chRule = dictRules.Where(w => nomIds.Contains(w.Key)).ToList();
                // Each conflict names two sections; flattening both keys and removing duplicates
                // gives the set of sections to exclude.
                var ruleConfl = new NomencRulesCheck().RuleConflicts(chRule).SelectMany(a => (new[] {a.Key1, a.Key2}))
                    .Distinct().ToList();
                var ruleNullIds = chRule.Where(w => w.Value.IsEmpty()).Select(s => s.Key).ToArray();

                var rez = nomIds.Except(ruleConfl).Except(ruleNullIds).ToArray();

                builder.AppendLine();
                // The three noun forms passed to Pluralize for the section count.
                string[] st = {"раздел", "раздела", "разделов"};
                builder.AppendLine($"Подразделение {dep.Name} включает {nomIds.Length} {nomIds.Length.Pluralize(st)} номенклатуры");
                builder.AppendLine($"Из них: {nomIds.Length - ruleConfl.Count - chRule.Count(c => c.Value.IsEmpty())} - согласовано для распределения; {ruleConfl.Count} - содержат конфликты в правилах; {ruleNullIds.Length} - правила не заданы;");

                // Departments with no usable section are reported without calling Process.
                if (rez.Length != 0)
                {
                    var lsD = await new DocumentProcessing().Process(rez, new NomencCriteria
                    {
                        AllDocument = false,
                        Flows = new List<FlowType> {FlowType.DiadocOutbox, FlowType.DiadocInbox, FlowType.ExternOutbox, FlowType.Inbox},
                        BeginDate = new DateTime((int) comboBoxYear.SelectedItem, 1, 1),
                        EndDate = new DateTime((int) comboBoxYear.SelectedItem, 12, 31).AddHours(24)
                    });

                    string[] dd = {"документ", "документа", "документов"};
                    builder.AppendLine($"Обнаружено {lsD.Count} {lsD.Count.Pluralize(dd)} доступных для включения по правилам в разделы номенклатуры дел");

                }

                builder.AppendLine();
            }
            builder.AppendLine("Проверка завершена");
            TextView viewer = new TextView("Общая проверка заданых правил и калькуляция нераспределенных документов", builder.ToString());
            viewer.ShowDialog(this);
        }

        /// <summary>
        /// Selecting a department row checks it, and the AfterCheck handler then unchecks every
        /// other department.
        /// </summary>
        private void treeViewDepart_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeViewDepart.SelectedNode.Checked = true;
        }

        /// <summary>
        /// Selecting a section row checks it, so its rule is shown.
        /// </summary>
        private void treeViewNomenc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeViewNomenc.SelectedNode.Checked = true;
        }

        private void treeViewDocType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeViewDocType.SelectedNode.Checked = true;
        }
        /// <summary>
        /// Keeps only one document type checked; the change is not written back to dictRules.
        /// </summary>
        private void treeViewDocType_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var cur = sender as TreeView;
            if (cur == null) return;
            cur.AfterCheck -= treeViewDocType_AfterCheck;
            try
            {
                cur.Nodes.Descendants().ToList().ForEach(n => { if (!ReferenceEquals(n, e.Node)) n.Checked = false; });
            }
            finally
            {
                cur.AfterCheck += treeViewDocType_AfterCheck;
                cur.SelectedNode = e.Node;
            }
        }
    }
}
