/*
 * Loads every nomenclature section once and parses each section's JSON filing rules into
 * dictRules, keyed by section id. The user then narrows the view step by step: picking a year
 * refills the organization combo, the organization rebuilds the department tree, a checked
 * department rebuilds the section tree, and a checked section redraws its document types, KND
 * codes and file-name masks. Each tree allows only one checked node, because each AfterCheck
 * handler detaches itself while it unchecks the other nodes. Two checks work from the same data: a
 * rule-conflict report for the listed sections, and an async search across the organization's
 * departments that fills ResulIntersection for the conflict viewer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.UserControls;
using Newtonsoft.Json;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.DocFlow;
using RalleRo.Data.Factories.Department;
using QuasaNex.Forms.CommonForms;
using RalleRo.Data;
using QuasaNex.Forms.NomenclatureForms.RuleCheck;
using NLog;

namespace QuasaNex.Forms.NomenclatureForms.DocAllocation
{
	public partial class NomencDocAllocation : Form
	{
		/// <summary>
		/// Loaded once in NomencDocAllocation_Load; the other section lists and the rule dictionary
		/// are derived from it.
		/// </summary>
		private List<NomenclatureRow> _nomencList;
		private List<GeneralDepart> _allDeps;
		private List<GeneralDepart> _selectedDeps;
		private List<SubjectRow> _myOrgs;
		private List<NomenclatureRow> _currentNomencList;
		/// <summary>
		/// Sections shown in treeViewNomenc for the current organization and department, and the
		/// set buttonCheckFor_Click checks.
		/// </summary>
		private List<NomenclatureRow> _depNomenc = new List<NomenclatureRow>();
		private List<GeneralDocType> _allTypes;
		/// <summary>
		/// Maps a section id to its parsed rule; a null FillingRules becomes an empty
		/// FilingRuleObject. treeViewNomenc_DoubleClick replaces an entry after the section is
		/// edited.
		/// </summary>
		private Dictionary<int, FilingRuleObject> dictRules = new Dictionary<int, FilingRuleObject>();
		/// <summary>
		/// Filled by the unallocated-document search; each key was found under several sections,
		/// and its value lists those section ids.
		/// </summary>
		private Dictionary<long, List<int>> _resulIntersection = new Dictionary<long, List<int>>();
		private Dictionary<long, List<int>> ResulIntersection
		{
			get => _resulIntersection;
			set => _resulIntersection = value;
		}
		/// <summary>
		/// The conflict viewer, created on demand and placed directly on the form.
		/// </summary>
		private ConflictNomencDeploys _ucViewConflict;

		public NomencDocAllocation()
		{
			InitializeComponent();
		}

		private void NomencDocAllocation_Load(object sender, EventArgs e)
		{
			_nomencList = new NomenclatureFactory().FetchNomenclatureList();
			// ToDictionary throws if two sections share an Id, and it runs before the empty-list
			// check below.
			dictRules = _nomencList.ToDictionary(
				d => d.Id,
				d => d.FillingRules == null ? new FilingRuleObject() : JsonConvert.DeserializeObject<FilingRuleObject>(d.FillingRules));
			if (_nomencList.Count == 0)
			{
				MessageBox.Show("Не найдены разделы номенклатуры дел. Работа с режимом будет прекращена.", "Разделы номенклатуры дел", MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
				return;
			}

			var orgs = _nomencList.Select(x => x.SubjectId).Distinct().ToArray();
			_myOrgs = new SubjectFactory().GetMasterSubjectList().Where(w => orgs.Contains(w.Id)).ToList();
			// Both fields start as the same list; radioButtonDiadoc_CheckedChanged later points
			// _selectedDeps at a filtered copy.
			_selectedDeps = _allDeps = new GeneralDepartmentFactory().FetchGeneralDepartmentsList();
			_allTypes = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

			// Years are added newest first, so index 0 below is the latest year, and setting it
			// starts the year → organization → department → section cascade.
			_nomencList.OrderByDescending(o => o.Year)
				.Select(x => x.Year)
				.Distinct().ToList()
				.ForEach(f => comboBoxYear.Items.Add(f));
			comboBoxYear.SelectedIndex = 0;
			treeViewDepart.Focus();
			tssButtonAnaliseDocs.Text = "Поиск и проверка правил" + Environment.NewLine + "для нераспределенных документов";

			toolTip1.SetToolTip(buttonDistrDoc, "Поиск нераспределенных по разделам номенклатуры дел документов");
			toolTip1.SetToolTip(buttonCheckFor, "Проверка непротиворечивости правил включения документов подразделения в разделы номенклатуры дел");
			toolTip1.SetToolTip(buttonInfo, "Правила задания масок для имен документов");
			ResulIntersection = new Dictionary<long, List<int>>();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The year items are boxed ints, so this cast matches what the load step added.
			var year = (int)comboBoxYear.SelectedItem;
			_currentNomencList = _nomencList.Where(w => w.Year == year).ToList();
			var orgs = _currentNomencList.Select(x => x.SubjectId).Distinct().ToArray();
			_myOrgs = new SubjectFactory().GetMasterSubjectList().Where(w => orgs.Contains(w.Id)).ToList();
			comboBoxOrg.Items.Clear();
			_myOrgs.ForEach(f => comboBoxOrg.Items.Add(f.ShortName));
			// Items.Clear resets the index to -1, so setting 0 always raises
			// comboBoxOrg_SelectedIndexChanged, even when 0 was already selected.
			comboBoxOrg.SelectedIndex = 0;
		}

		private void comboBoxOrg_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo items were added from _myOrgs in the same order, so the combo index
			// doubles as the list index.
			var curOrg = _myOrgs.ElementAtOrDefault<SubjectRow>(comboBoxOrg.SelectedIndex);
			if (curOrg == null)
				return;
			treeViewDepart.Nodes.Clear();
			if (radioButtonDiadoc.Checked)
				treeViewDepart.Nodes.Add("Головное подразделение");
			foreach (var dep in _selectedDeps)
			{
				if (dep.SubjectId == curOrg.Id)
					treeViewDepart.Nodes.Add(new TreeNode(dep.Name) { Tag = dep.Id });
			}
			// Organization-level sections are shown first; checking the top node below fires
			// treeViewDepart_AfterCheck, which rebuilds the list for that node.
			BuildNomencTree(curOrg, null);
			if(treeViewDepart.TopNode != null) 
				treeViewDepart.TopNode.Checked = true;
		}

		private void BuildNomencTree(SubjectRow org, int? depId = null)
		{
			// A null depId matches sections whose DepartamentId is null, and any other id matches
			// exactly.
			_depNomenc = _nomencList.Where(w => 
				w.Year == (int)comboBoxYear.SelectedItem && w.SubjectId == org.Id && (depId == null && w.DepartamentId == null || w.DepartamentId == depId))
				.ToList();
			treeViewNomenc.Nodes.Clear();
			foreach (var nom in _depNomenc.OrderBy(o => o.Name))
			{
				// A section missing from dictRules counts as non-empty and is highlighted.
				var isEmpty = dictRules.TryGetValue(nom.Id, out var rule) ? rule.IsEmpty() : false;

				treeViewNomenc.Nodes.Add(new TreeNode(nom.IndexNmc + " " + nom.Name)
				{
					Tag = nom.Id,
					BackColor = !isEmpty ? SystemColors.GradientActiveCaption : Color.Transparent
				});

				// Each pass redraws the rule panel, so it ends on the last section's rule until
				// checking TopNode below redraws it for the top section.
				BuildRuleView(rule);
			}
			buttonCheckFor.Enabled = treeViewNomenc.Nodes.Count > 0;
			if (treeViewNomenc.TopNode != null)
				treeViewNomenc.TopNode.Checked = true;
		}

		private void BuildRuleView(FilingRuleObject rule)
		{
			treeViewDocType.Nodes.Clear();
			treeViewDocType.BeginUpdate();
			foreach (var t in _allTypes.OrderBy(o => o.Name))
			{
				var isChecked = rule.Types.Contains(t.Id);
				// Checked is set before the node joins the tree, so treeViewDocType_AfterCheck
				// does not run here and several types can show as checked.
				treeViewDocType.Nodes.Add(new TreeNode(t.Name) { Tag = t.Id, Checked = isChecked});
			}
			treeViewDocType.EndUpdate();


			richTextBoxFileName.Text = richTextBoxKnd.Text = string.Empty;
			foreach (var name in rule.FileNames)
			{
				richTextBoxFileName.AppendText(name + "\n");
			}
			// Knd may be null while FileNames is read without a guard.
			if (rule.Knd != null)
				foreach (var knd in rule.Knd)
				{
					richTextBoxKnd.AppendText(knd + "\n");
				}
		}

		private void treeViewDepart_AfterCheck(object sender, TreeViewEventArgs e)
		{
			var curOrg = _myOrgs.ElementAtOrDefault<SubjectRow>(comboBoxOrg.SelectedIndex);
			if (curOrg == null)
				return;

			var treeView = sender as TreeView;
			if (treeView == null) return;
			// Detaching stops the unchecking below from re-entering this handler once for every
			// node.
			treeView.AfterCheck -= treeViewDepart_AfterCheck;
			try
			{
				treeView.Nodes.Descendants().ToList().ForEach(n =>
				{
					if (n != e.Node) n.Checked = false;
				});

				// The head node's Tag is null, which yields a null department id.
				var depId = (int?)e.Node.Tag;
				BuildNomencTree(curOrg, depId);
			}
			finally
			{
				treeView.AfterCheck += treeViewDepart_AfterCheck;
				// Selecting the node raises treeViewDepart_AfterSelect, which keeps the selected
				// and checked nodes the same.
				treeView.SelectedNode = e.Node;
			}

		}
		private void treeViewNomenc_AfterCheck(object sender, TreeViewEventArgs e)
		{
			var treeView = sender as TreeView;
			if (treeView == null) return;
			treeView.AfterCheck -= treeViewNomenc_AfterCheck;
			try
			{
				treeView.Nodes.Descendants().ToList().ForEach(n =>
				{
					if (n != e.Node) n.Checked = false;
				});
				// Section nodes always carry an int Id from BuildNomencTree, so Value is available
				// here.
				var nomId = (int?)e.Node.Tag;
				dictRules.TryGetValue(nomId.Value, out var rule);
				BuildRuleView(rule);
			}
			finally
			{
				treeView.AfterCheck += treeViewNomenc_AfterCheck;
				treeView.SelectedNode = e.Node;

			}
		}

		/// <summary>
		/// Shared by all three source radios and raised for each radio whose state changes; the
		/// branch follows the sender, not its Checked state.
		/// </summary>
		private void radioButtonDiadoc_CheckedChanged(object sender, EventArgs e)
		{
			var radio = sender as RadioButton;
			if (radio == radioButtonDiadoc)
				_selectedDeps = _allDeps;
			else if (radio == radioButtonKias)
				_selectedDeps = _allDeps.Where(w => FlowType.Kias.IsInMask((int)w.FlowAttitude)).ToList();
			else if (radio == radioButtonExtern)
				_selectedDeps = _allDeps.Where(w => FlowType.KonturExternFlow.IsInMask((int)w.FlowAttitude)).ToList();
			// Reuses the organization handler to rebuild both trees from the new department
			// filter.
			comboBoxOrg_SelectedIndexChanged(treeViewDepart, new EventArgs());
		}
		private void buttonCheckFor_Click(object sender, EventArgs e)
		{
			var nomenc = _depNomenc.Select(id => id.Id).ToArray();
			// Reads the selected department node; a null Tag means the head node.
			var depId = (int?)treeViewDepart.SelectedNode.Tag;
			var curDep = _allDeps.FirstOrDefault(f => f.Id == depId)?.Name;
			var rules = dictRules
				.Where(w => nomenc.Contains(w.Key))
				.ToList();
			// Keeps only section pairs that share at least one file mask, document type or KND
			// code.
			var conflicts = new NomencRulesCheck()
				.RuleConflicts(rules)
				.Where(w => w.FileNames.Count() != 0 || w.Types.Count()!=0 || w.Knds.Count() != 0).ToList();
			// The null-conditional access turns a missing section into a lone space instead of
			// throwing.
			Func<NomenclatureRow, string> Format = t => t?.IndexNmc + " " + t?.Name;
			var sb = new StringBuilder();
			if (conflicts.Count() == 0)
			{
				sb.AppendLine(
					$"Проверка заданых правил в разделах номенклатуры дел подразделения {curDep} не выявила конфликтов заполнения.");
			}
			else
			{
				sb.AppendLine($"Проверка заданых правил в разделах номенклатуры дел подразделения {curDep} выявила следующие конфликты в заполнении:\n");
			}
			foreach (var conf in conflicts)
			{
				if (conf.FileNames.Count() == 0 && conf.Types.Count() == 0 && conf.Knds.Count() == 0)
					continue;
				sb.AppendLine();
				sb.AppendLine($"Для разделов {Format(_nomencList.FirstOrDefault(f => f.Id == conf.Key1))} и {Format(_nomencList.FirstOrDefault(f => f.Id == conf.Key2))}:");
				sb.AppendLine();

				foreach (var type in conf.Types)
				{
					sb.AppendLine($"Совпадает тип документов {_allTypes.FirstOrDefault(f => f.Id == type)?.Name}");
				}

				foreach (var knd in conf.Knds)
				{
					sb.AppendLine($"Совпадает указание КНД документов {knd}");
				}

				if (conf.FileNames.Count() > 0)
				{
					// Aggregate joins the masks with a leading space and trailing semicolons, for
					// example ["a*","b"] gives " a*; b;".
					sb.AppendLine($"Kонфликты определения масок наименований документов " + conf.FileNames.Aggregate(string.Empty, (o, a) => o = o + " " + a.ToString() + ";"));
				}

				sb.AppendLine();
			}
			if (sb.Length == 0)
			{
				sb.AppendLine($"Проверка заданых правил в разделах номенклатуры дел подразделения не выявила конфликтов заполнения.");
			}

			var tb = new TextView("Проверка заданых правил в разделах номенклатуры дел подразделения", sb.ToString());
			tb.ShowDialog();
		}

		private void groupBoxSymbol_Resize(object sender, EventArgs e)
		{
			// The division happens first: a 380-pixel group gives 380/5 = 76, times 2 = 152 pixels
			// for the KND box.
			richTextBoxKnd.Height = groupBoxSymbol.Height / 5 * 2;
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void buttonInfo_Click(object sender, EventArgs e)
		{
			// Shows the mask-syntax help text that NomencRulesCheck provides.
			var tb = new TextView("Правила задания масок для имен документов", NomencRulesCheck.MaskRuleExt);
			tb.ShowDialog();

		}

		private void treeViewNomenc_DoubleClick(object sender, EventArgs e)
		{
			if (treeViewNomenc.SelectedNode == null)
				return;

			var nomId = (int?)treeViewNomenc.SelectedNode.Tag;
			var frm = new NomenclatureEditForm(nomId.Value, true);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// Re-reads only the edited section so that dictRules matches the saved rule.
				var nomenc = new NomenclatureFactory().FetchNomenclatureList(nomId.Value).FirstOrDefault();
				var rule = nomenc.FillingRules == null ? new FilingRuleObject() : JsonConvert.DeserializeObject<FilingRuleObject>(nomenc.FillingRules);
				dictRules[nomId.Value] = rule;
				var arg = new TreeViewEventArgs(treeViewNomenc.SelectedNode, TreeViewAction.Unknown);
				treeViewNomenc.SelectedNode.BackColor = !rule.IsEmpty()
					? SystemColors.GradientInactiveCaption
					: Color.Transparent;

				// Calls the check handler directly to redraw the rule panel for the edited
				// section.
				treeViewNomenc_AfterCheck(treeViewNomenc, arg);
			}
		}

		/// <summary>
		/// Поиск и проверка правил для нераспределенных документов
		/// </summary>
		private async void buttonDistrDoc_ClickAsync(object sender, EventArgs e)
		{


			// Requires a selected organization; ShortName is read without a null check.
			var curOrg = _myOrgs.ElementAtOrDefault<SubjectRow>(comboBoxOrg.SelectedIndex);
			var sb = new StringBuilder($"Выборка еще не распределенных по разделам номенклатуры дел документов для {curOrg.ShortName} за {comboBoxYear.SelectedItem} год");
			sb.AppendLine();
			// The conflict menu item is disabled before the search starts and is enabled again as
			// entries arrive.
			ResulIntersection.Clear();
			UpdateConflictButton();
			foreach (var dep in _allDeps.Where(w => w.SubjectId == curOrg.Id))
			{
				var n = _nomencList.Where(w => w.DepartamentId == dep.Id && w.Year == (int)comboBoxYear.SelectedItem).ToList();
				var nomIds = n.Select(id => id.Id).ToArray();
				var rules = dictRules
					.Where(w => nomIds.Contains(w.Key))
					.ToList();
				// Sections with empty rules are reported as "rules not set" and are left out of
				// both the conflict check and the document search.
				var checkNomIds = rules.Where(w => w.Value.IsEmpty()).Select(s => s.Key).ToArray();
				var conf = new NomencRulesCheck()
					.RuleConflicts(rules.Where(w => !w.Value.IsEmpty()).ToList())
					.Where(w => w.FileNames.Count() != 0 || w.Types.Count() != 0 || w.Knds.Count() != 0)
					.ToList();
				var errNomIds = conf.SelectMany(f => new int[] { f.Key1, f.Key2 }).Distinct().ToList();
				sb.AppendLine();
				sb.AppendLine($"Подразделение {dep.Name} включает {nomIds.Length} {nomIds.Length.Pluralize(PluralizeData.razdStrings)} номенклатуры");
				// Example: 5 sections, 1 with empty rules, and conflicting pairs (2,3) and (2,4)
				// give errNomIds {2,3,4}, so 5 − 3 − 1 = 1 is reported as agreed.
				sb.AppendLine($"Из них: {nomIds.Length - errNomIds.Count - rules.Count(c => c.Value.IsEmpty())} - согласовано для распределения; {errNomIds.Count} - содержат конфликты в правилах; {checkNomIds.Length} - правила не заданы;");
				// Conflicting sections stay in the searched set; only sections with empty rules
				// are removed.
				var checkNomencArray = nomIds.Except(checkNomIds.ToList()).ToArray();
				if (checkNomencArray.Length != 0)
				{
					var dtNomenc = new DocumentProcessing();
					int[] nom = checkNomencArray.ToArray();
					var nomencCr = new NomencCriteria() { AllDocument = false };
					nomencCr.Flows = new List<FlowType> { FlowType.Diadoc, FlowType.NotSet, FlowType.Scan, FlowType.Kias };
					nomencCr.BeginDate = new DateTime((int)comboBoxYear.SelectedItem, 1, 1);
					// Adding 24 hours to 31 December gives midnight on 1 January of the next year,
					// which covers the whole last day.
					nomencCr.EndDate = new DateTime((int)comboBoxYear.SelectedItem, 12, 31).AddHours(24);
					var	nomResult = await dtNomenc.Process(nom, nomencCr);
					// Null lists count as zero documents.
					var foundCnt = nomResult.Values.Sum(list => list?.Count ?? 0);
					if (foundCnt > 0)
					{
						sb.AppendLine( $"{foundCnt.Pluralize(PluralizeData.foundStrings).FirstCharToUpper()} {foundCnt} {foundCnt.Pluralize(PluralizeData.docStrings)} {foundCnt.Pluralize(PluralizeData.accessStrings)} для распределения по правилам в разделы номенклатуры дел");
					}
					else
					{
						sb.AppendLine("Документы для распределения не найдены.");
					}
					var intersection = nomResult.GetValueIntersections();
					if (intersection.Count > 0)
					{
						// The dictionary is cleared once before the loop, so after the loop it
						// holds the entries of all departments.
						foreach (var pair in intersection)
						{
							// When a key repeats across departments, the first department's
							// section list is kept.
							if (!ResulIntersection.ContainsKey(pair.Key))
							{
								ResulIntersection.Add(pair.Key, pair.Value);
								// The menu item is enabled as soon as the first entry arrives.
								UpdateConflictButton();
							}
						}
						sb.AppendLine( $"Для {intersection.Count} {intersection.Count.Pluralize(PluralizeData.docGenStrings)} обнаружена неоднозначность по распределению в разделы номенклатуры дел.");
					}

					foreach (var pair in intersection)
					{
						// Each ambiguous key and its sections also go to the console.
						Console.WriteLine($"Число {pair.Key} найдено в ключах: {string.Join(", ", pair.Value)}");
					}
					var valuesHashSet = new HashSet<int>();

					foreach (var listInt in intersection.Values)
					{
						valuesHashSet.UnionWith(listInt);
					}								
				}
				sb.AppendLine();
			}

			sb.AppendLine("Проверка завершена");
			var tb = new TextView("Общая проверка заданых правил и калькуляция нераспределенных документов", sb.ToString());
			// Passing the form as owner keeps the report modal to it.
			tb.ShowDialog(this);
		}

		private void treeViewDepart_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Selecting a node checks it, which sends selection through the single-check
			// AfterCheck handler.
			treeViewDepart.SelectedNode.Checked = true;
		}

		private void treeViewNomenc_AfterSelect(object sender, TreeViewEventArgs e)
		{
			treeViewNomenc.SelectedNode.Checked = true;
		}

		private void treeViewDocType_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Same coupling as the other trees: selecting a type checks it.
			treeViewDocType.SelectedNode.Checked = true;
		}

		private void treeViewDocType_AfterCheck(object sender, TreeViewEventArgs e)
		{

			var treeView = sender as TreeView;
			if (treeView == null) return;
			treeView.AfterCheck -= treeViewDocType_AfterCheck;
			try
			{
				// Only the display changes; nothing here writes the checked type back to
				// dictRules.
				treeView.Nodes.Descendants().ToList()
					.ForEach(n =>
					{
						if (n != e.Node) n.Checked = false;
					});
			}
			finally
			{
				treeView.AfterCheck += treeViewDocType_AfterCheck;
				treeView.SelectedNode = e.Node;
			}
		}

		private void tsButtonViewConflictDoc_Click(object sender, EventArgs e)
		{
			// Only one viewer is shown at a time.
			if (this.Controls.Contains(_ucViewConflict))
				return;
			// The viewer sits 450 pixels to the left of the check button; its height is 70% of the
			// form, using integer steps, for example 597 / 100 = 5, times 70 = 350.
			_ucViewConflict = new ConflictNomencDeploys(ResulIntersection, _currentNomencList)
			{
				Location = new Point(buttonCheckFor.Location.X - 450, buttonCheckFor.Location.Y),
				Width = 450,
				Height = this.Height / 100 * 70
			};
			this.Controls.Add(_ucViewConflict);
			_ucViewConflict.BringToFront();
			_ucViewConflict.ControlHasBeenClosed += UcViewConflict_ControlHasBeenClosed;
		}

		private void UcViewConflict_ControlHasBeenClosed(object sender, ConflictNomencDeploysEventArgs e)
		{
			// The field keeps its reference after removal, so NomencDocAllocation_SizeChanged
			// still resizes the detached control.
			_ucViewConflict.ControlHasBeenClosed -= UcViewConflict_ControlHasBeenClosed;
			this.Controls.Remove(_ucViewConflict);
		}

		private void UpdateConflictButton()
		{
			// Marshals to the UI thread because the menu item may only be changed there.
			if (InvokeRequired)
			{
				Invoke((Action)UpdateConflictButton);
				return;
			}

			tsMenuItemCheckConflict.Enabled =
				(ResulIntersection != null && ResulIntersection.Count > 0);
		}

		private void NomencDocAllocation_SizeChanged(object sender, EventArgs e)
		{
			// Applies the same 70% integer rule used when the viewer is created.
			if (_ucViewConflict != null)
				_ucViewConflict.Height = this.Height / 100 * 70;
		}
	}
}
