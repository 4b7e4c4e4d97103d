/*
 * Lets a user edit one nomenclature section row in a dialog, together with its automatic filing
 * rule. Init loads the row and the full nomenclature list, binds the row to the form's
 * BindingSource and fills the year, department, document-type and counterparty controls from the
 * row and its FillingRules JSON. The NomencOrgId, StorageBase and TypesAndOr setters keep the
 * dependent controls in step whenever they are assigned. buttonSave_Click copies the control state
 * back into the row, runs Verify, serializes the rule through MakeRulesJson and inserts or updates
 * the row. The JSON from MakeRulesJson can also be copied to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Properties;

namespace QuasaNex.Forms.NomenclatureForms
{
    public partial class NomenclatureEditForm : Form
    {
        /// <summary>
        /// Backing field for NomencOrgId; assign through the property so that the department list
        /// is refreshed.
        /// </summary>
        private int _diadocOrgId;
        /// <summary>
        /// Backing field for StorageBase: a positive count of years, or a negative code for the
        /// other storage terms.
        /// </summary>
        private int storageBase;
        /// <summary>
        /// Backing field for TypesAndOr; false is shown as "И", true as "ИЛИ".
        /// </summary>
        private bool typesAndOr;

        /// <summary>
        /// When true, the main-properties tab is removed, so only the filing-rule tab remains.
        /// </summary>
        private readonly bool editRule;

        /// <summary>
        /// Id 0 starts a new row; any other Id is looked up in the fetched nomenclature list.
        /// </summary>
        public NomenclatureEditForm(int Id = 0, bool editRule = false)
        {
            InitializeComponent();
            this.Id = Id;
            this.editRule = editRule;
            Init();
        }

        /// <summary>
        /// Edits an already loaded row; Id stays 0, so a save goes through the insert branch.
        /// </summary>
        public NomenclatureEditForm(NomenclatureRow nomenclatureRow)
        {
            InitializeComponent();            
            this.Nomenc = nomenclatureRow;
            Init();
        }


        /// <summary>
        /// Must run after InitializeComponent, because it writes into designer controls and
        /// replaces the binding source's type-only data source with the real row.
        /// </summary>
        private void Init()
        {
            var nf = new NomenclatureFactory();
            NomenclatureList = nf.FetchNomenclatureList();

            // Nomenc is already set when the row constructor is used, so the lookup by Id is
            // skipped.
            if (this.Nomenc == null)
            {
                this.Nomenc = Id == 0
                    ? new NomenclatureRow()
                    : NomenclatureList.FirstOrDefault(f => f.Id == Id);
            }
           
            // Setting the property also loads the organization's departments and selects the row's
            // department, which labelDep reads further down.
            NomencOrgId = Nomenc.SubjectId;
            // The organization's short name is looked up among master subjects only; with no match
            // both texts become null.
            var subjectRow = new SubjectFactory().GetMasterSubjectList().FirstOrDefault(f => f.Id == NomencOrgId);
            var orgText = subjectRow?.ShortName;
            tbSender.Text = orgText;
            labelOrg.Text = orgText;


            // A null date shows as the picker's own (blank) value and an untouched picker stores null
            // again; without this Mono hands the picker DateTime.MinValue, which it refuses.
            foreach (var picker in new[] { dateTimePickerClientEdoStorage, dateTimePickerClientEdoEnd, dateTimePickerClientEdoBegin })
                picker.DataBindings[0].NullValue = picker.Value;
            // The row is bound only after the pickers' NullValue has been set, so a null date is
            // shown with that value in place.
            this.bindingSourceNomen.DataSource = Nomenc;
            comboBoxKind.Items.AddRange(NomenclatureRow.KindDict.Values.ToArray());
            // A null Kind leaves nothing selected (index -1).
            comboBoxKind.SelectedIndex = Nomenc.Kind ?? -1;

            comboBoxStorageMethod.Items.AddRange(NomenclatureRow.StorageMethodDict.Values.ToArray());
            // The enum value is used directly as the combo index, so StorageMethodDict must list
            // its values in enum order.
            comboBoxStorageMethod.SelectedIndex = (int)Nomenc.StorageMethod;

            
            this.toolTipForThis.SetToolTip(this.dateTimePickerClientEdoStorage,
                "Дата окончания хранения документа в данной номенклатуре");
            this.toolTipForThis.SetToolTip(this.numericUpDownStorageMonth, 
                "Срок хранения документов в годах");

            // The year list runs from five years ahead down to 2010, newest first.
            var currentYear = DateTime.Now.AddYears(5).Year;
            comboBoxYear.Items.Clear();
            for (var year = currentYear; year >= 2010; year--)
            {
                comboBoxYear.Items.Add(year);
            }
            var currentNomenclatureYear = Nomenc.BeginDate?.Year ?? DateTime.Now.Year;
            
            // IndexOf returns -1 when the row's year falls outside that range, and the combo is
            // then left with no selection.
            this.comboBoxYear.SelectedIndex = this.comboBoxYear.Items.IndexOf(currentNomenclatureYear);            
            labelTitle.Text = $@"Условия для применения правила автоматизированного включения документов в раздел {Nomenc.IndexNmc} {Nomenc.Name}";
            labelYear.Text = currentNomenclatureYear.ToString();
            

            // Depends on comboBoxDepartDiadoc.SelectedIndex, which the NomencOrgId assignment
            // above has already set.
            labelDep.Text = !Nomenc.DepartamentId.HasValue
                ? ""
                : DiadocDepartList.ElementAtOrDefault(comboBoxDepartDiadoc.SelectedIndex)?.Name;

            //Типы документов
            var lt = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

            var docTypeList = lt
                .OrderBy(o => o.Name)
                .ToList();

            //Контрагенты
            var subjList = new SubjectFactory().GetSubjectList(true)
                .Where(w => !w.Master)
                .OrderBy(o=>o.ShortName)
                .ToList();

            // A row with no stored rule starts from an empty FilingRuleObject, so every tree node
            // starts unchecked.
            var fr = Nomenc.FillingRules != null ? JsonConvert.DeserializeObject<FilingRuleObject>(Nomenc.FillingRules) : new FilingRuleObject();


            foreach (var typeAdd in docTypeList)
            {
                // A node is checked when its id appears in the rule's Types array.
                var isChecked = fr != null && fr.Types.Any(a => a == typeAdd.Id);
                var nodeTypeAdd = new TreeNode(typeAdd.Name)
                {
                    Tag = new NomenclatureTreeTag { Id = typeAdd.Id, TreeLevel = NomencTreeLevel.DocType },
                    Checked = isChecked
                };
                treeViewTypeAdd.Nodes.Add(nodeTypeAdd);
            }

            foreach (var subjAdd in subjList)
            {
                var isChecked = fr != null && fr.Counteragents.Any(a => a == subjAdd.Id);
                // The node text is the short name followed by the INN, with "/KPP" appended only
                // when the KPP is not empty.
                var nodeSubjAdd = new TreeNode(
                    $@"{subjAdd.ShortName} {subjAdd.Inn}{(string.IsNullOrEmpty(subjAdd.Kpp) ? string.Empty : $@"/{subjAdd.Kpp}")}")
                {
                    Tag = new NomenclatureTreeTag { Id = subjAdd.Id, TreeLevel = NomencTreeLevel.Counteragent },
                    Checked = isChecked
                };
                treeViewCounterAdd.Nodes.Add(nodeSubjAdd);
            }

            // Each stored file-name mask goes on its own line; MakeRulesJson splits these lines
            // back on save.
            if (fr != null) 
                foreach (var fns in fr.FileNames)
                {
                    richTextBoxFileName.AppendText($"{fns}\n");
                }


            if (fr != null && fr.Knd != null)
                foreach (var kn in fr.Knd)
                {
                    richTextBoxKnd.AppendText($"{kn}\n");
                }

            // Assigning through the property also updates the И/ИЛИ label and the panel color.
            TypesAndOr = fr.TypesOrAnd;
            

            // DisplayRules is a bit set of NomenclatureRow.DisplayItem; each flag present checks
            // its box.
            if (Nomenc.DisplayRules.HasValue)
            {
                var currentRule = (NomenclatureRow.DisplayItem)Nomenc.DisplayRules.Value;
                if (currentRule.HasFlag(NomenclatureRow.DisplayItem.DocType))
                {
                    checkBoxDisplayType.Checked = true;
                }
                if (currentRule.HasFlag(NomenclatureRow.DisplayItem.Counteragent))
                {
                    checkBoxDisplayCounter.Checked = true;
                }

                if (currentRule.HasFlag(NomenclatureRow.DisplayItem.Quarter))
                {
                    checkBoxDisplayQuart.Checked = true;
                }
            }

            // The setter runs StorageBehavior, which picks the radio button and fills the year
            // count or the other-term combo.
            this.StorageBase = Nomenc.StorageMonth;
            // Sets the "no conditions" label and the group check marks once the trees and text
            // boxes are filled.
            HasRules();

            // The extra tab is always removed, so its trees and buttons are not reachable from the
            // UI.
            tabControlMain.TabPages.Remove(tabPageAppendObs);

            //На форме правила закладка с основной информацией о разделе номенклатуры скрывается.
            if (editRule)
                tabControlMain.TabPages.Remove(tabPageRoot);

        }

        /// <summary>
        /// Every nomenclature row; Verify counts duplicate indexes in it.
        /// </summary>
        List<NomenclatureRow> NomenclatureList { get; set; }

        public int Id { get; }

        /// <summary>
        /// The departments of the current organization, sorted by name; combo indexes map
        /// one-to-one onto this list.
        /// </summary>
        public List<GeneralDepart> DiadocDepartList { get; private set; }


        /// <summary>
        /// Matches from the last counterparty search; button3_Click steps through them.
        /// </summary>
        List<TreeNode> FoundRows { get; set; }

        /// <summary>
        /// The row being edited; the binding source writes bound fields into it.
        /// </summary>
        NomenclatureRow Nomenc { get; set; }

        /// <summary>
        /// Setting this reloads the department combo and enables the department picker only for a
        /// nonzero id.
        /// </summary>
        public int NomencOrgId
        {
            get
            {
                return _diadocOrgId;
            }
            set
            {
                _diadocOrgId = value;
                comboBoxDepartDiadocHandle(_diadocOrgId);
                buttonSelectDep.Enabled = _diadocOrgId == 0 ? false: true;

            }
        }

        private int StorageBase
        {
            get { return storageBase; }
            set
            {
                storageBase = value;
                StorageBehavior();
            }
        }

        private bool TypesAndOr
        {
            get { return typesAndOr; }
            set
            {
                typesAndOr = value;
                this.labelTypesAndOr.Text = typesAndOr
                    ? "ИЛИ"
                    : "И";
                panelType.BackColor = typesAndOr
                    ? SystemColors.InactiveBorder
                    : SystemColors.ActiveCaption;

            }
        }



        /// <summary>
        /// The order of the steps matters: dates first, because Verify compares begin years, then
        /// validation, then copying the remaining control values.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {

            // The section always covers one full calendar year: Jan 1 to Dec 31 of the chosen
            // year.
            Nomenc.BeginDate = new DateTime((int)comboBoxYear.SelectedItem, 1, 1);
            Nomenc.EndDate = new DateTime((int)comboBoxYear.SelectedItem, 12, 31);

            if (!Verify()) return;
            // Kind is always cleared on save; the Kind combo is hidden on the form.
            Nomenc.Kind = null;

            Nomenc.SubjectId = NomencOrgId;           
            

            // With no department selected (for example after Delete in the combo), the department
            // is stored as null.
            if (comboBoxDepartDiadoc.SelectedIndex != -1)
            {
                Nomenc.DepartamentId = DiadocDepartList.ElementAtOrDefault(comboBoxDepartDiadoc.SelectedIndex).Id;
            }
            else
            {
                Nomenc.DepartamentId = null;
            }

            if (radioButtonStorageYear.Checked)
            {
                Nomenc.StorageMonth = (int)numericUpDownStorageMonth.Value;
            }
            else if (radioButtonStorageOther.Checked)
            {
                // Reverse of StorageBehavior: combo index 0, 1 or 2 is stored as -1, -2 or -3.
                // Verify has already rejected the case where the other-term option is checked with
                // no item selected.
                Nomenc.StorageMonth = comboBoxOtherStorage.SelectedIndex == 0
                    ? -1
                    : comboBoxOtherStorage.SelectedIndex == 1
                        ? -2
                        : comboBoxOtherStorage.SelectedIndex ==2
                            ? -3
                            : 0;
            }

            // The combo index becomes the enum value; -1 is stored when nothing is selected.
            Nomenc.StorageMethod = (DepotMethod) comboBoxStorageMethod.SelectedIndex;

            var flag = NomenclatureRow.DisplayItem.None;
            if (checkBoxDisplayType.Checked)
            {
                flag |= NomenclatureRow.DisplayItem.DocType;
            }
            if (checkBoxDisplayCounter.Checked)
            {
                flag |= NomenclatureRow.DisplayItem.Counteragent;
            }
            if (checkBoxDisplayQuart.Checked)
            {
                flag |= NomenclatureRow.DisplayItem.Quarter;
            }
            // The display flags are combined bit by bit. With no box checked, the stored value is
            // DisplayItem.None.
            Nomenc.DisplayRules = (short?) flag;

            Nomenc.FillingRules = MakeRulesJson();

            var nf = new NomenclatureFactory();

            // For an existing row nr is its Id; for a new row it is the id returned by
            // SetNomenclature.
            var nr = Id;
            if (Id == 0)
            {
                nr = nf.SetNomenclature(Nomenc);
            }
            else
            {
                nf.UpdateNomenclature(Nomenc);
            }


            if (nr > 0)
            {
                var list = new List<NomenclatureAddLinkRow>();
                // Each checked top-level type node becomes a DocType link, and its checked child
                // counterparties become Counteragent links with ParentId set to that type.
                foreach (var f in treeViewType.Nodes.Descendants().Where(w => w.Checked && w.Level == 0))
                {
                    var fTag = f.Tag as NomenclatureTreeTag;
                    list.Add(new NomenclatureAddLinkRow { NomenclatureId = Id, LinkedId = fTag.Id.Value, AddLincVariety = AddLinkVariety.DocType });
                    foreach (var ct in f.Nodes.Descendants().Where(w => w.Checked).ToList())
                    {
                        var ctTag = ct.Tag as NomenclatureTreeTag;
                        list.Add(new NomenclatureAddLinkRow { NomenclatureId = Id, LinkedId = ctTag.Id.Value, AddLincVariety = AddLinkVariety.Counteragent,ParentId = fTag.Id});
                    }
                }
                new NomenclatureAddLinkFactory().UpdateAddLink(nr, list);
            }
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        
        }
        
        /// <summary>
        /// Builds the filing rule from the rule tab's controls. Save and the copy button use it, so
        /// both produce the same JSON.
        /// </summary>
        private string MakeRulesJson()
        {
            // Knd example: "1234567;12345678 123-4567" splits into "1234567", "12345678", "123"
            // and "4567", and only "1234567" is kept because it is exactly seven digits. In
            // FileNames, a line of only spaces passes the empty check and is stored as an empty
            // string after Trim.
            var fr = new FilingRuleObject
            {
                Types = ( from f in treeViewTypeAdd.Nodes.Descendants().Where(w => w.Checked && w.Level == 0) let tag = f.Tag as NomenclatureTreeTag where tag != null let idDoc = tag.Id.Value select idDoc).ToArray(),                
                Counteragents = ( from f in treeViewCounterAdd.Nodes.Descendants().Where(w => w.Checked && w.Level == 0) let tag = f.Tag as NomenclatureTreeTag where tag != null let idCnt = tag.Id.Value select idCnt).ToArray(),
                FileNames = ( from f in richTextBoxFileName.Lines.Where(w => !string.IsNullOrEmpty(w)) select f.Trim() ).ToArray(),
                Knd = ( from f in Regex.Split(richTextBoxKnd.Text, @"\s|,|:|;|-|\.")
                        where f.Length == 7
                        where f.All(u => char.IsDigit(u))
                        select f.Trim()).ToArray(),
                OnlyNonformalized = checkBoxOnlyNonFormalized.Checked,
                TypesOrAnd = this.TypesAndOr
            };
            return JsonConvert.SerializeObject(fr);
        }



        /// <summary>
        /// Collects every failed check into one message and shows one warning; returns false when
        /// any check failed.
        /// </summary>
        private bool Verify()
        {
            bool valid = true;
            var message = string.Empty;

            // EndEdit pushes pending text from the bound boxes into Nomenc, so Name and IndexNmc
            // below hold what the user typed.
            bindingSourceNomen.EndEdit();

            if (radioButtonStorageOther.Checked && comboBoxOtherStorage.SelectedIndex == -1)
            {
                message += "Не выбрано значение для другого условия срока хранения.\n";
                valid = false;
            }

            if (NomencOrgId == 0)
            {
                message += "Не выбрана организация номенклатуры.\n";
                valid = false;
            }

            if (string.IsNullOrEmpty(Nomenc.Name))
            {
                message += "Не заполнено наименование номенклатуры.\n";
                valid = false;
            }

            if (string.IsNullOrEmpty(Nomenc.IndexNmc))
            {
                message += "Не указан индекс номенклатуры.\n";
                valid = false;
            } else
            {
                // Counts rows with the same trimmed index in the same organization and year. A row
                // with no begin date matches any year.
                var count = NomenclatureList.Count(a => a.IndexNmc == Nomenc.IndexNmc.Trim() && (!a.BeginDate.HasValue || !Nomenc.BeginDate.HasValue || a.BeginDate.Value.Year == Nomenc.BeginDate.Value.Year) && NomencOrgId == a.SubjectId);
                // An existing row is itself in the list, so one match is allowed; a new row must
                // have none.
                if (Nomenc.Id == 0 ? count > 0 : count > 1)
                {
                    message += "Указанный индекс номенклатуры уже используется в одном из разделов номенклатуры дел.\n";
                    valid = false;
                }
            }

            //Разрешить повтор надо для того случая когда номенкл. раздел перемещается из одного года в другой в одной и той же оранизации.

            if (!valid)
            {
                MessageBox.Show(message, @"Проверка значений", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return valid;
        }

        /// <summary>
        /// Opens the organization picker positioned on the last chosen organization. On OK it
        /// updates the name, refills departments through NomencOrgId and remembers the choice for
        /// next time.
        /// </summary>
        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            var diadormpopr = new QuasaNex.NsiForms.OrganizationForm(QuasaNex.NsiForms.OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            diadormpopr.Seek(LocalSettings.Instance.LastOrgIdFinder, QuasaNex.NsiForms.OrgFormOpenMode.SelectOrg);
            if (diadormpopr.ShowDialog() == DialogResult.OK)
            {
                tbSender.Text = diadormpopr.SelectedOrgName;
                NomencOrgId = diadormpopr.SelectedOrgId;
                LocalSettings.Instance.LastOrgIdFinder = NomencOrgId;                
            }
        }
        
        /// <summary>
        /// The combo is enabled only for a positive id. For id 0 the list is emptied, but
        /// DiadocDepartList keeps its previous contents.
        /// </summary>
        private void comboBoxDepartDiadocHandle(int diadocOrgId)
        {
            comboBoxDepartDiadoc.Enabled = diadocOrgId > 0;

            if (diadocOrgId != 0)
            {
                DiadocDepartList = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { diadocOrgId })
                    .OrderBy(o => o.Name)
                    .ToList();

                comboBoxDepartDiadoc.Items.Clear();
                comboBoxDepartDiadoc.Items.AddRange(DiadocDepartList.Select(s => s.Name).ToArray());
                // IndexOf(null) gives -1 when the row's department is not in this organization, so
                // nothing is selected.
                comboBoxDepartDiadoc.SelectedIndex = DiadocDepartList.IndexOf(DiadocDepartList.FirstOrDefault(f => f.Id == Nomenc.DepartamentId));
            }
            else
            {
                comboBoxDepartDiadoc.Items.Clear();
            }

        }

        /// <summary>
        /// Unchecks every node in treeViewType.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            treeViewType.Nodes.Descendants().ToList().ForEach(fe => { fe.Checked = false; });
        }

        private void tbSender_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Delete clears the department selection, and save then stores a null department.
        /// </summary>
        private void comboBoxDepartDiadoc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                var comboBox = sender as ComboBox;
                if (comboBox != null) comboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Выбрать все
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        private void buttonCounterAll_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Unchecks every node in treeViewCounter.
        /// </summary>
        private void buttonCounterClear_Click(object sender, EventArgs e)
        {
            treeViewCounter.Nodes.Descendants().ToList().ForEach(fe => { fe.Checked = false; });
        }

        private void textBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
          
        }

        /// <summary>
        /// Both search boxes use this handler, but it always searches treeViewCounterAdd, using the
        /// text of whichever box raised it. The match is a case-insensitive substring match;
        /// matches are painted and the first is selected. With empty text, highlights are cleared
        /// but FoundRows keeps the previous matches.
        /// </summary>
        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            var box = sender as TextBox;
            treeViewCounterAdd.Nodes.Descendants().ToList().ForEach(fe => { fe.BackColor = Color.Transparent; });

            if (box.Text.Length > 0)
            {
                FoundRows = treeViewCounterAdd.Nodes.Descendants().Where(w => w.Text.ToLower().Contains(box.Text.ToLower())).ToList();
                if (FoundRows.Count > 0)
                {
                    FoundRows.ForEach(fe => { fe.BackColor = Color.YellowGreen; });
                    treeViewCounterAdd.SelectedNode = FoundRows.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Only acts on a selected document-type node. It clones each checked counterparty under
        /// that node, skipping counterparties whose tag Id is already a child.
        /// </summary>
        private void buttonAppendToType_Click(object sender, EventArgs e)
        {
            if (treeViewType.SelectedNode == null ||
                (treeViewType.SelectedNode.Tag as NomenclatureTreeTag).TreeLevel != NomencTreeLevel.DocType)
                return;

            var children = treeViewType.SelectedNode.Nodes.Descendants();
            foreach (var fv in treeViewCounter.Nodes.Descendants().Where(w => w.Checked && !children.Any(a => (a.Tag as NomenclatureTreeTag).Id == (w.Tag as NomenclatureTreeTag).Id)))
            {
                treeViewType.SelectedNode.Nodes.Add((TreeNode) fv.Clone());
            }
            treeViewType.SelectedNode.Expand();
        }

        /// <summary>
        /// ToArray takes a snapshot first, so nodes can be removed without changing the collection
        /// being enumerated.
        /// </summary>
        private void buttonRemoveFromType_Click(object sender, EventArgs e)
        {
            if (treeViewType.SelectedNode == null ||
                (treeViewType.SelectedNode.Tag as NomenclatureTreeTag).TreeLevel != NomencTreeLevel.DocType) return;
            foreach (var fv in treeViewType.SelectedNode.Nodes.Descendants().Where(w => !w.Checked).ToArray())
            {
                treeViewType.SelectedNode.Nodes.Remove(fv);
            }
        }

        private void buttonCounterSearch_Click(object sender, EventArgs e)
        {
           
        }

        private void buttonTypeAllAdd_Click(object sender, EventArgs e)
        {
            treeViewTypeAdd.Nodes.Descendants().ToList().ForEach(fe => { fe.Checked = true; });
        }

        private void buttonTypeClearAdd_Click(object sender, EventArgs e)
        {
            treeViewTypeAdd.Nodes.Descendants().ToList().ForEach(fe => { fe.Checked = false; });
        }

        private void buttonCounterAllAdd_Click(object sender, EventArgs e)
        {
            treeViewCounterAdd.Nodes.Descendants().ToList().ForEach(fe => { fe.Checked = true; });
        }

        private void buttonCounterClearAdd_Click(object sender, EventArgs e)
        {
            treeViewCounterAdd.Nodes.Descendants().ToList().ForEach(fe => { fe.Checked = false; });
        }

        /// <summary>
        /// Moves to the next match after the selected root node, by index. At the last match, or
        /// when the selection is not a root node, the selection stays where it is.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (FoundRows == null || FoundRows.Count == 0) return;
            int selIdx = treeViewCounterAdd.Nodes.IndexOf(treeViewCounterAdd.SelectedNode);
            if (selIdx != -1)
            {
                var next = FoundRows.FirstOrDefault(f => f.Index > selIdx);
                if (next != null)
                    treeViewCounterAdd.SelectedNode = next;
            }
        }

        /// <summary>
        /// On OK the chosen department is written to the row first, then the combo is refilled so
        /// that the selection picks it up.
        /// </summary>
        private void buttonSelectDep_Click(object sender, EventArgs e)
        {
            var departmentSelectForm = new Forms.NsiForms.Department.DepartmentSelectForm(NomencOrgId);

            if (departmentSelectForm.ShowDialog() == DialogResult.OK)
            {
                Nomenc.DepartamentId = departmentSelectForm.DepId;
                comboBoxDepartDiadocHandle(NomencOrgId);
            }
        }

        /// <summary>
        /// -1, -2 and -3 select combo items 0, 1 and 2; any other negative value leaves the combo
        /// empty. Zero or more is shown as a year count.
        /// </summary>
        private void StorageBehavior()
        {
            if (storageBase < 0)
            {
                radioButtonStorageOther.Checked = true;
                comboBoxOtherStorage.SelectedIndex = storageBase == -1 ? 0 : storageBase == -2 ? 1 : storageBase == -3 ? 2 : -1;
                numericUpDownStorageMonth.Value = 0;
            } else
            {
                radioButtonStorageYear.Checked = true;
                numericUpDownStorageMonth.Value = storageBase;
            }
        }

        /// <summary>
        /// Both radio buttons share this handler and unchecking also raises it, so only the button
        /// becoming checked changes which input is enabled.
        /// </summary>
        private void radioButtonStorage_CheckedChanged(object sender, EventArgs e)
        {
            var box = sender as RadioButton;
            if (box == radioButtonStorageYear && box.Checked)
            {                
                numericUpDownStorageMonth.Enabled = true;
                comboBoxOtherStorage.Enabled = false;

            }
            else if (box == radioButtonStorageOther && box.Checked)            
            {                
                numericUpDownStorageMonth.Enabled = false;
                comboBoxOtherStorage.Enabled = true;
            }
        }

        private void treeViewTypeAdd_AfterCheck(object sender, TreeViewEventArgs e)
        {

            HasRules();
        }

        /// <summary>
        /// Runs on every check in either rule tree and every text change in either rule box. The
        /// local hasRules is true when no condition is set: the "absent" label is then shown and
        /// copying is disabled.
        /// </summary>
        private void HasRules()
        {
            var hasType = treeViewTypeAdd.Nodes.Descendants().Any(a => a.Checked);
            var hasCnt = treeViewCounterAdd.Nodes.Descendants().Any(a => a.Checked);
            var hasKnd = richTextBoxKnd.Text.Length > 0;
            var hasFn = richTextBoxFileName.Text.Length > 0;
            var hasRules = !hasType && !hasCnt && !hasKnd && !hasFn;
            labelHasRules.Visible = hasRules;
            buttonCopy.Enabled = !hasRules;

            groupBoxCounter.Text = hasCnt ? "Контрагенты √" : "Контрагенты";
            groupBoxDocType.Text = hasType ? "Типы документов √" : "Типы документов";
        }

        private void richTextBoxKnd_TextChanged(object sender, EventArgs e)
        {
            HasRules();
        }

        /// <summary>
        /// Copies the rule JSON as it would be saved, not as it was loaded.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(MakeRulesJson());
        }

        /// <summary>
        /// Double-clicking flips the И/ИЛИ mode; the setter redraws the label and panel.
        /// </summary>
        private void labelTypesAndOr_DoubleClick(object sender, EventArgs e)
        {
            TypesAndOr = !TypesAndOr;
        }
    }
}
