/*
 * Drives the nomenclature, filing-rule, portfolio and deal-space forms against the shared database
 * of the "main" collection and checks what the data factories then store or return. Each test
 * creates its own organization with a distinct INN, so lists fetched for that organization hold
 * only the rows that test made. Sections, documents and folders are built through the factories
 * before a form is opened. Modal dialogs are handled by answers arranged before the click that
 * opens them, so each answer comes first and its click after. Workbook tests write a temporary
 * .xlsx file and point the import forms at it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DealSpace;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.ObjectFolders;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.DealSpace;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Forms.NomenclatureForms.DocAllocation;
using QuasaNex.Forms.NomenclatureForms.Excel;
using QuasaNex.Forms.NomenclatureForms.RuleCheck;
using QuasaNex.Forms.SchemeForms;
using QuasaNex.Domain.Items.Dossier;
using Newtonsoft.Json;
using RalleRo.Data.Factories.FactDealSpace;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.FactObjFolder;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.Subject;
using Xunit;
using static QuasaNex.Tests.Ui;

namespace QuasaNex.Tests
{
    /// <summary>
    /// Nomenclature sections, filing documents by the sections' rules, portfolios and deal spaces,
    /// through their forms on the test database.
    /// </summary>
    [Collection("main")]
    public class NomenclatureTests
    {
        /// <summary>
        /// Reflection flags for reaching the list form's non-public OpenForm instance method in the
        /// portfolio test.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;


        /// <summary>Opens the nomenclature tree over the main window, whose icon it takes, with the section's node selected.</summary>
        static void InTreeAtSection(int section, Action<NomenclatureTreeForm> act)
        {
            // The host is shown before the tree is created, so an open window exists when the tree
            // form takes its icon.
            using (var host = new Form())
            {
                host.Show();
                using (var tree = new NomenclatureTreeForm())
                {
                    tree.Show();
                    var view = Get<TreeView>(tree, "treeViewNomenc");
                    // Single fails the test at setup if the new section is missing from the tree
                    // or appears twice; matching only Ordinary-level tags keeps nodes of other
                    // levels that share the same Id from being chosen.
                    view.SelectedNode = view.Nodes.Descendants().Single(n => n.Tag is NomenclatureTreeTag t && t.TreeLevel == NomencTreeLevel.Ordinary && t.Id == section);
                    act(tree);
                }
            }
        }

        /// <summary>
        /// Returns the new subject id; the distinct INN from each caller keeps the organization's
        /// sections apart from other tests' rows.
        /// </summary>
        static int NewOrganization(string inn) => new SubjectFactory().AddSubject(new SubjectRow { Inn = inn, Kpp = "770101001", ShortName = "ООО Номенклатура " + inn, FullName = "Общество " + inn, Master = true });

        /// <summary>
        /// The section spans one whole calendar year, so lookups by that year find it; a rule is
        /// stored as its JSON text in FillingRules, and a null rule leaves that column null.
        /// </summary>
        static int NewSection(int orgId, string idx, string name, FilingRuleObject rule = null) => new NomenclatureFactory().SetNomenclature(new NomenclatureRow
        {
            SubjectId = orgId, IndexNmc = idx, Name = name, BeginDate = new DateTime(2024, 1, 1), EndDate = new DateTime(2024, 12, 31),
            FillingRules = rule == null ? null : JsonConvert.SerializeObject(rule)
        });

        [Fact]
        public void Sections_AreCreatedAndEditedInTheCardAndListedForTheOrganization()
        {
            var orgId = NewOrganization("7702000011");
            // The current year is used because the list query below filters by the same year the
            // card received.
            var year = DateTime.Now.Year;
            // As the tree's "add" hands it on: organization and year from the nodes, no storage date.
            using (var form = new NomenclatureEditForm(new NomenclatureRow { SubjectId = orgId, BeginDate = new DateTime(year, 1, 1), EndDate = new DateTime(year, 12, 31) }))
            {
                form.Show();
                Get<TextBox>(form, "textBoxIdx").Text = "01-01";
                Get<TextBox>(form, "textBoxName").Text = "Договоры поставки";
                // Runs the controls' validation before the save handler is invoked, so the typed
                // index and name are taken in.
                form.ValidateChildren();
                Click(form, "buttonSave_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Single proves exactly one section exists for the new organization in that year after
            // the first save.
            var created = new NomenclatureFactory().FetchNomenclatureList(year, orgId, 0).Single();
            Assert.Equal("01-01", created.IndexNmc);

            // Opened by id, the card loads the stored row; saving again must update it rather than
            // add a second section, which Single and the id comparison below check.
            using (var form = new NomenclatureEditForm(created.Id))
            {
                form.Show();
                Get<TextBox>(form, "textBoxName").Text = "Договоры поставки и акты";
                form.ValidateChildren();
                Click(form, "buttonSave_Click");
            }
            var listed = new NomenclatureFactory().FetchNomenclatureList(year, orgId, 0).Single();
            Assert.Equal((created.Id, "Договоры поставки и акты"), (listed.Id, listed.Name));
        }

        [Fact]
        public void SectionView_OpensByTheSectionId()
        {
            var id = NewSection(NewOrganization("7702000031"), "05-01", "Акты сверки");
            using (var form = new NomenclatureViewForm(id))
                Assert.Equal("Акты сверки", Get<Label>(form, "labelNomencName").Text);
        }

        [Fact]
        public void Sections_AreReadFromAnExcelWorkbookWithTheirDepartmentsAndTheOnesAlreadyThereMarked()
        {
            var orgId = NewOrganization("7702000012");
            // Fetched by id, so the import form gets the stored rows it compares workbook rows
            // against.
            var existing = new NomenclatureFactory().FetchNomenclatureList(new[] { NewSection(orgId, "02-01", "Приказы") });
            var path = Path.Combine(Path.GetTempPath(), "nomenclature-import.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Номенклатура");
                // With StartCell B2 the first row holds only a department name; the rows under it
                // give index, name, shelf life and note in columns B to E and inherit that
                // department, as the first assertion expects.
                sheet.Cell("B2").Value = "Бухгалтерия";
                sheet.Cell("B3").SetValue("02-01"); sheet.Cell("C3").Value = "Приказы"; sheet.Cell("D3").Value = "60";
                sheet.Cell("B4").SetValue("02-02"); sheet.Cell("C4").Value = "Счета-фактуры"; sheet.Cell("D4").Value = "60"; sheet.Cell("E4").Value = "ст. 14";
                book.SaveAs(path);
            }
            using (var host = new Form()) // the main window, whose icon the form takes
            {
                host.Show();
                using (var form = new ImportOptsForm(orgId, 2024, existing, new ExcelImportOpts { FilePath = path, StartCell = "B2" }))
                {
                    form.Show();
                    Assert.Equal(new[] { ("02-01", "Приказы", "Бухгалтерия"), ("02-02", "Счета-фактуры", "Бухгалтерия") },
                        form.Rows.Select(r => (r.Index, r.Name, r.DepartName)));
                    // 02-01 is there already; 02-02 is new but names a department the organization lacks.
                    Assert.Equal(new[] { NomenClipboardRow.NomenClipboardRowState.Duplicate, NomenClipboardRow.NomenClipboardRowState.Warning },
                        form.Rows.Select(r => r.State));
                }
            }
        }

        [Fact]
        public void Sections_ReadFromAWideWorkbookKeepTheStorageMethodDigitOrNothing()
        {
            // The wide layout has one complete record per row, starting at A1.
            var path = Path.Combine(Path.GetTempPath(), "nomenclature-import-wide.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Номенклатура");
                // One full record a row: index, name, department, shelf life, storage method, place, two notes.
                var rows = new[] { new[] { "04-01", "Приказы", "Бухгалтерия", "60", "2 - архив", "Архив", "ст. 19", "-" },
                    new[] { "04-02", "Счета", "Бухгалтерия", "60", "постоянно", "Архив", "ст. 14", "-" } };
                // The arrays are zero-based while ClosedXML's Cell(row, column) is one-based,
                // hence the +1 on both; SetValue writes the index as text so "04-01" keeps its
                // form.
                for (var r = 0; r < rows.Length; r++)
                    for (var c = 0; c < rows[r].Length; c++)
                        sheet.Cell(r + 1, c + 1).SetValue(rows[r][c]);
                book.SaveAs(path);
            }
            using (var host = new Form()) // the main window, whose icon the form takes
            {
                host.Show();
                // No organization, year or existing sections are passed, so only the values parsed
                // from the cells are checked.
                using (var form = new ImportOptsForm(null, null, new List<NomenclatureRow>(), new ExcelImportOpts { FilePath = path, StartCell = "A1" }))
                {
                    form.Show();
                    // "2 - архив" keeps only its leading digit "2"; "постоянно" holds no digit and
                    // gives an empty method.
                    Assert.Equal(new[] { "2", "" }, form.Rows.Select(r => r.StorageMethod));
                }
            }
        }

        [Fact]
        public void Tree_ImportsEverySectionOfTheWorkbookWhateverItsShelfLifeCell()
        {
            var orgId = NewOrganization("7702000021");
            // The tree must open at an existing section of the organization; this section is also
            // listed in the final assertion with a zero shelf life.
            var section = NewSection(orgId, "08-00", "Общие");
            var path = Path.Combine(Path.GetTempPath(), "nomenclature-import-shelf.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Номенклатура");
                // The shelf-life cells are a number, a word and an empty cell; every row must
                // still be imported, and only the numeric 60 becomes a stored month count while
                // the other two store 0.
                sheet.Cell("A1").SetValue("08-01"); sheet.Cell("B1").Value = "Приказы"; sheet.Cell("C1").Value = "60";
                sheet.Cell("A2").SetValue("08-02"); sheet.Cell("B2").Value = "Письма"; sheet.Cell("C2").Value = "Постоянно";
                sheet.Cell("A3").SetValue("08-03"); sheet.Cell("B3").Value = "Акты";
                book.SaveAs(path);
            }
            InTreeAtSection(section, tree =>
            {
                // The outer answer fills in the path in the Excel options dialog; the nested one
                // handles the import preview it opens, checks that all three rows were read,
                // arranges the confirmation message's answer and accepts.
                Answer<ExcelOptsForm>(f =>
                {
                    Get<TextBox>(f, "_path").Text = path;
                    Answer<ImportOptsForm>(o => { Assert.Equal(3, o.Rows.Count); AnswerMessage(DialogResult.OK); o.DialogResult = DialogResult.OK; });
                    f.DialogResult = DialogResult.OK;
                });
                Click(tree, "tspImportFromExcel_Click");
            });
            // Sorted by index because the fetch order is not what is being checked.
            Assert.Equal(new[] { ("08-00", 0), ("08-01", 60), ("08-02", 0), ("08-03", 0) },
                new NomenclatureFactory().FetchNomenclatureList(2024, orgId, 0).Select(r => (r.IndexNmc, r.StorageMonth)).OrderBy(r => r.IndexNmc));
        }

        [Fact]
        public async System.Threading.Tasks.Task Documents_AreFoundForTheSectionsWhoseRulesTheyMeetAndTheClashesListed()
        {
            var orgId = NewOrganization("7702000013");
            // "Акт*" meets names that begin with "Акт" and "*сверки*" meets names that contain
            // "сверки", so "Акт приемки" meets only the first rule, "Акт сверки" meets both and
            // "Счет" meets neither.
            var acts = NewSection(orgId, "03-01", "Акты", new FilingRuleObject { FileNames = new[] { "Акт*" } });
            var reconciliations = NewSection(orgId, "03-02", "Сверки", new FilingRuleObject { FileNames = new[] { "*сверки*" } });
            long Doc(string name) => new ScanFlowFactory().SetScanFlow(new ScanFlowRow { Name = name, DocDate = new DateTime(2024, 5, 6), DocNum = "1", OrganizationId = orgId });
            var act = Doc("Акт приемки");
            var both = Doc("Акт сверки");
            Doc("Счет");

            // All four flow kinds and a window covering the documents' date are given, so the scan
            // documents are considered.
            var found = await new DocumentProcessing().Process(new[] { acts, reconciliations }, new NomencCriteria
            {
                Flows = new List<FlowType> { FlowType.Diadoc, FlowType.NotSet, FlowType.Scan, FlowType.Kias },
                BeginDate = new DateTime(2024, 1, 1), EndDate = new DateTime(2025, 1, 1)
            });

            // The result maps each section id to the ids of the documents it found; their order is
            // not fixed, hence the sort.
            Assert.Equal(new[] { act, both }, found[acts].OrderBy(i => i));
            Assert.Equal(new[] { both }, found[reconciliations]);
            // GetValueIntersections inverts the map for documents found under more than one
            // section; here that is only `both`, mapped to both sections.
            Assert.Equal(new[] { acts, reconciliations }, found.GetValueIntersections()[both].OrderBy(i => i));
        }

        [Fact]
        public void Documents_FoundByTheSectionsRuleAreAddedToItAndMovedFromAnother()
        {
            var orgId = NewOrganization("7702000016");
            var acts = NewSection(orgId, "04-01", "Акты", new FilingRuleObject { FileNames = new[] { "Акт*" } });
            var other = NewSection(orgId, "04-02", "Прочие");
            long Doc(string name) => new ScanFlowFactory().SetScanFlow(new ScanFlowRow { Name = name, DocDate = new DateTime(2024, 5, 6), DocNum = "1", OrganizationId = orgId });
            var act = Doc("Акт приемки");
            var moved = Doc("Акт сверки");
            Doc("Счет");
            Doc("Договор");
            var stories = new NomenclatureStoryFactory();
            // `moved` starts out filed in "other", both through a history row and through a folder
            // of that section; including it in acts must take it out of both.
            stories.SetNomenclature(new NomenclatureStoryRow { DocFlowId = moved, NomenclatureId = other, InDate = DateTime.Now });
            var folder = new ObjectFolderFactory().SetObjectFolder(new ObjectFolderRow { Name = "Папка", ObjectId = other, ObjectScope = ObjectFolderScope.Nomenclature });
            new ObjectDocsFactory().SetObjectDocs(new List<ObjectDocsRow> { new ObjectDocsRow { DocFlowId = moved, ObjectFolderId = folder, InDate = DateTime.Now } });

            InTreeAtSection(acts, tree =>
            {
                Answer<LynxNomenclatureDoc>(f =>
                {
                    Get<CheckBox>(f, "checkBoxAllDoc").Checked = true; // documents already in a section are listed too
                    // button1_Click runs the search; the checked box widens it to documents
                    // already filed elsewhere.
                    Click(f, "button1_Click");
                    // Applying first asks a question, answered Yes, then shows a second message
                    // box that the inner answer accepts; the m != q condition stops the inner
                    // answer from taking the question box itself.
                    Answer<Form>(q => { Answer<Form>(m => m.DialogResult = DialogResult.OK, m => m.GetType().Name == "MessageBoxForm" && m != q); q.DialogResult = DialogResult.Yes; }, "MessageBoxForm");
                    Click(f, "buttonApply_Click");
                    f.Close();
                });
                Click(tree, "MenuItemIncludeDocs_Click");
            });
            // The plain act and the one moved from "other" both end up in acts; "Счет" and
            // "Договор" miss the mask.
            Assert.Equal(new[] { act, moved }, stories.FetchNomencDocIds(acts).OrderBy(i => i));
            Assert.Empty(stories.FetchNomencDocIds(other));
            // The moved document's folder link in the other section is removed as well.
            Assert.Empty(new ObjectDocsFactory().FetchObjectDocBand(folder));
        }

        [Fact]
        public void FindForm_ClearKeepsToTheSectionsTheCallerOffers()
        {
            var orgId = NewOrganization("7702000020");
            var offered = NewSection(orgId, "06-01", "Акты");
            NewSection(orgId, "06-02", "Письма");
            var doc = new ScanFlowFactory().SetScanFlow(new ScanFlowRow { Name = "Акт", DocDate = new DateTime(2024, 5, 6), DocNum = "1", OrganizationId = orgId });
            // The form is offered only one section; after Clear its list must still hold just that
            // one, not the second section of the same organization.
            using (var form = new NomenclatureFindForm(doc, new[] { offered }))
            {
                Click(form, "btnClear_Click");
                Assert.Equal(new[] { offered }, ((List<NomenclatureRow>)Get<BindingSource>(form, "bindingSource").DataSource).Select(r => r.Id));
            }
        }

        [Fact]
        public void Tree_AFolderDroppedOnEmptySpaceStaysWhereItWas()
        {
            using (var host = new Form()) // the main window, whose icon the form takes
            {
                host.Show();
                using (var tree = new NomenclatureTreeForm())
                {
                    tree.Show();
                    var view = Get<TreeView>(tree, "treeViewNomenc");
                    // Collapsing makes the last root node the lowest item, so a point 20 pixels
                    // below its bottom falls on empty space; with no nodes the point is 20 pixels
                    // from the top.
                    view.CollapseAll();
                    var below = view.PointToScreen(new System.Drawing.Point(2, (view.Nodes.Count == 0 ? 0 : view.Nodes[view.Nodes.Count - 1].Bounds.Bottom) + 20));
                    var folder = new TreeNode("Папка");
                    // The drop handler is invoked directly with a fresh node as drag data;
                    // DragEventArgs takes screen coordinates, hence PointToScreen above. A node
                    // still without a parent afterwards was inserted nowhere.
                    Call(tree, "treeViewNomenc_DragDrop", view, new DragEventArgs(new DataObject(folder), 0, below.X, below.Y, DragDropEffects.Move, DragDropEffects.Move));
                    Assert.Null(folder.Parent);
                }
            }
        }

        [Fact]
        public void Tree_SearchFindsTheSectionsWhoseNameHoldsTheText()
        {
            var orgId = NewOrganization("7702000022");
            NewSection(orgId, "09-01", "Договоры аренды");
            InTreeAtSection(NewSection(orgId, "09-02", "Приказы"), tree =>
            {
                // Upper-case text against a lower-case name shows that the search ignores case;
                // the other section "Приказы" must not be found. The results are read from the
                // form's foundTree field, whose node text joins index and name.
                Get<ToolStripTextBox>(tree, "toolStripTextBoxSearch").Text = "АРЕНДЫ";
                Click(tree, "tspSearchDoc_ButtonClick");
                Assert.Equal(new[] { "09-01 - Договоры аренды" }, Get<IEnumerable<TreeNode>>(tree, "foundTree").Select(n => n.Text));
            });
        }

        [Fact]
        public void UserFolder_QuarterFoldersOfTheYearAreMadeInsideTheEditedFolder()
        {
            var section = NewSection(NewOrganization("7702000019"), "05-01", "Письма");
            // Folders are stored per user, so the current user's id is used both to create them
            // and to fetch them.
            var userId = RalleRo.Data.Factories.Security.SecContext.Obj.CurrentUser.UserId;
            var factory = new ObjectFolderFactory();
            var id = factory.SetObjectFolder(new ObjectFolderRow { Name = "Переписка", ObjectId = section, ObjectScope = ObjectFolderScope.Nomenclature, UserId = userId });
            var folder = factory.GetObjectFolder(id);
            // The factory returns the stored folder without a year, so it is set by hand; the
            // quarter names are built from it.
            folder.Year = 2024;
            using (var form = new QuasaNex.Forms.NomenclatureForms.UserFolder.UserFolderEditForm(folder))
            {
                form.Show();
                Get<CheckBox>(form, "checkBoxGroupEnable").Checked = true;
                Get<RadioButton>(form, "radioButtonQuarter").Checked = true;
                Click(form, "btnOk_Click");
            }
            // Filtering by Special keeps just the generated quarter folders.
            var quarters = factory.FetchObjectFolder(new int?[] { section }, ObjectFolderScope.Nomenclature, userId).Where(f => f.Special == SpecialProps.Quarter).ToList();
            Assert.Equal(new[] { "1-й квартал 2024", "2-й квартал 2024", "3-й квартал 2024", "4-й квартал 2024" }, quarters.Select(q => q.Name).OrderBy(n => n));
            // Every quarter folder must be a child of the edited folder, not of the section.
            Assert.All(quarters, q => Assert.Equal(id, q.ParentId));
        }

        [Fact]
        public void UserFolder_PeriodFoldersThatFailPartwayLeaveTheDialogOpen()
        {
            var section = NewSection(NewOrganization("7702000024"), "05-02", "Акты");
            var factory = new ObjectFolderFactory();
            // As the factory gives it: a stored folder has no year, and a month of year 0 cannot be named.
            var folder = factory.GetObjectFolder(factory.SetObjectFolder(new ObjectFolderRow { Name = "Акты сверки", ObjectId = section, ObjectScope = ObjectFolderScope.Nomenclature, UserId = RalleRo.Data.Factories.Security.SecContext.Obj.CurrentUser.UserId }));
            using (var form = new QuasaNex.Forms.NomenclatureForms.UserFolder.UserFolderEditForm(folder))
            {
                form.Show();
                Get<CheckBox>(form, "checkBoxGroupEnable").Checked = true;
                // Mixed grouping with no year fails part-way while naming months; the error
                // message is answered in advance, and the dialog must not close with OK.
                Get<RadioButton>(form, "radioButtonMix").Checked = true;
                AnswerMessage(DialogResult.OK);
                Click(form, "btnOk_Click");
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void Tree_MonthFoldersMadeFromAnEditedFolderAreNamedForTheSectionsYear()
        {
            var section = NewSection(NewOrganization("7702000023"), "10-01", "Счета");
            var shown = "";
            // A 50 ms timer accepts any visible message box and records its text, so an empty
            // string at the end means no message appeared during the steps below.
            using (var timer = new Timer { Interval = 50, Enabled = true })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList()
                    .ForEach(f => { shown = Get<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; });
                InTreeAtSection(section, tree =>
                {
                    // First answer: the new-folder dialog gets a name and is saved.
                    Answer<QuasaNex.Forms.NomenclatureForms.UserFolder.UserFolderEditForm>(f => { Get<TextBox>(f, "tbFolderName").Text = "Счета поставщиков"; Click(f, "btnOk_Click"); });
                    Click(tree, "MenuItemAddUserFolder");
                    Answer<QuasaNex.Forms.NomenclatureForms.UserFolder.UserFolderEditForm>(f =>
                    {
                        Get<CheckBox>(f, "checkBoxGroupEnable").Checked = true;
                        Get<RadioButton>(f, "radioButtonMonth").Checked = true;
                        Click(f, "btnOk_Click");
                        f.Close();
                    });
                    // Second answer: editing the selected folder turns on month grouping.
                    Click(tree, "MenuItemUpdateUserFolder_Click");
                });
            }
            Assert.Equal("", shown);
            var folders = new ObjectFolderFactory().FetchObjectFolder(new int?[] { section }, ObjectFolderScope.Nomenclature, RalleRo.Data.Factories.Security.SecContext.Obj.CurrentUser.UserId);
            var id = folders.Single(f => f.Name == "Счета поставщиков").Id;
            // Twelve month folders under the new folder must end with the section's year, not the
            // current year, since the folder itself carries no year.
            Assert.Equal(12, folders.Count(f => f.Special == SpecialProps.Month && f.Name.EndsWith(" 2024") && f.ParentId == id));
        }

        [Fact]
        public void Portfolio_IsCreatedInTheListAndViewedAsAnEmptyTreeNamedAfterIt()
        {
            var orgId = NewOrganization("7702000014");
            using (var list = new SetSchemeForm(orgId))
            {
                list.Show();
                Answer<SchemeEdit>(f =>
                {
                    // The edit dialog is filled by control type rather than by name: its first
                    // text box takes the name and its only combo box the organization;
                    // AcceptButton saves.
                    f.Controls.OfType<TextBox>().First().Text = "Проверка ФНС 2024";
                    f.Controls.OfType<ComboBox>().Single().SelectedValue = orgId;
                    f.AcceptButton.PerformClick();
                });
                Click(list, "ToolStripMenuItemNew_Click");
                var stored = (SchemeOne)Get<BindingSource>(list, "bindingSourceMain").Current;
                // A new portfolio's scheme XML holds no documents.
                Assert.Equal(("Проверка ФНС 2024", orgId, 0), (stored.Name, stored.MasterId, new SchemeXmlHelper(stored.XmlScheme).GetDocumentCount()));

                var shown = "";
                Answer<SchemeViewForm>(f => { shown = Get<TreeView>(f, "treeViewExtra").Nodes[0].Text; f.Close(); });
                // OpenForm is non-public and is reached through reflection; it opens the view for
                // the current row, whose first root node must carry the portfolio's name.
                list.GetType().GetMethod("OpenForm", Any).Invoke(list, null);
                Assert.Equal("Проверка ФНС 2024", shown);
            }
        }

        [Fact]
        public void FnsRequest_TheItemKeepsTheTwelveDigitInnOfAnEntrepreneur()
        {
            // The text carries a twelve-digit INN followed by a KPP; the parsed Inn must keep all
            // twelve digits.
            var item = new QuasaNex.Forms.SchemeForms.FnsRequest.RequestItem("1.2 Счет-фактура № 15 от 01.02.2024 ИНН 770123456789 КПП 770101001");
            Assert.Equal("770123456789", item.Inn);
        }

        [Fact]
        public void DealSpaces_AreCreatedAndShownAsAHierarchy()
        {
            var orgId = NewOrganization("7702000015");
            using (var tree = new DealSpaceTreeForm())
            {
                tree.Show();
                // Buttons are addressed by position: item 0 adds a top-level entry and item 1 adds
                // one under the selected node, as the hierarchy assertion checks.
                var tools = tree.Controls.OfType<ToolStrip>().Single().Items;
                void Add(int item, string idx, string name) 
                {
                    Answer<DealSpaceEditForm>(f =>
                    {
                        // The organization is set on the row held in the form's DealSpace field
                        // rather than through a control.
                        Get<DealSpaceRow>(f, "DealSpace").OrganizationId = orgId;
                        Get<TextBox>(f, "textBoxIdx").Text = idx;
                        Get<TextBox>(f, "textBoxName").Text = name;
                        f.ValidateChildren();
                        Get<Button>(f, "buttonSave").PerformClick();
                    });
                    tools[item].PerformClick();
                }
                Add(0, "Д-1", "Поставка оборудования");
                var view = tree.Controls.OfType<TreeView>().Single();
                view.SelectedNode = view.Nodes.Cast<TreeNode>().Single(n => n.Text == "Д-1 - Поставка оборудования");
                Add(1, "Д-1.1", "Претензия");

                var deal = view.Nodes.Cast<TreeNode>().Single(n => n.Text == "Д-1 - Поставка оборудования");
                Assert.Equal(new[] { "Д-1.1 - Претензия" }, deal.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The child entry is found by name and must be stored as the Story kind under the
                // same organization.
                var stored = new DealSpaceFactory().FetchDealSpaceList(new int[0]).Single(r => r.Name == "Претензия");
                Assert.Equal((DealSpaceKind.Story, orgId), (stored.Kind, stored.OrganizationId));
            }
        }

        /// <summary>
        /// Case one: a name such as "Акт сверки" meets both masks, giving one conflict. Case two:
        /// no name ends with both extensions, giving none. Case three: a rule with no masks clashes
        /// with the masked one, giving one conflict.
        /// </summary>
        [Theory]
        [InlineData(new[] { "Акт*" }, new[] { "*сверки" }, 1)]
        [InlineData(new[] { "*.pdf" }, new[] { "*.xml" }, 0)]
        [InlineData(new[] { "Счет*" }, new string[0], 1)]
        public void RuleCheck_FileMasksClashWhenSomeNameMeetsBothAndNoMaskMeetsEveryName(string[] masks1, string[] masks2, int conflicts)
        {
            // Each rule is keyed by its section id.
            var rules = new List<KeyValuePair<int, FilingRuleObject>>
            {
                new KeyValuePair<int, FilingRuleObject>(1, new FilingRuleObject { FileNames = masks1 }),
                new KeyValuePair<int, FilingRuleObject>(2, new FilingRuleObject { FileNames = masks2 })
            };
            Assert.Equal(conflicts, new NomencRulesCheck().RuleConflicts(rules).Count);
        }

        [Fact]
        public void RuleCheck_SharedDocumentTypesOrFormCodesClashWhateverTheMasks()
        {
            var rules = new List<KeyValuePair<int, FilingRuleObject>>
            {
                new KeyValuePair<int, FilingRuleObject>(1, new FilingRuleObject { Types = new[] { 5, 7 }, Knd = new[] { "1115131" }, FileNames = new[] { "*.pdf" } }),
                new KeyValuePair<int, FilingRuleObject>(2, new FilingRuleObject { Types = new[] { 7 }, Knd = new[] { "1115131" }, FileNames = new[] { "*.xml" } })
            };
            // Different masks do not prevent the clash; the conflict lists only the shared values:
            // type 7 (common to {5, 7} and {7}), the common form code, and no file names, since
            // "*.pdf" and "*.xml" share none.
            var conflict = new NomencRulesCheck().RuleConflicts(rules).Single();
            Assert.Equal(new[] { 7 }, conflict.Types);
            Assert.Equal(new[] { "1115131" }, conflict.Knds);
            Assert.Empty(conflict.FileNames);
        }

        [Fact]
        public void SchemeXml_AppendsOnlyNewNumericDocumentsAndRemovesByIds()
        {
            // The root holds the text "П" and one File element whose id is 7.
            var helper = new SchemeXmlHelper("<Root Path=\"П\">П<File FileName=\"a\">7</File></Root>");
            var appended = new SchemeXmlHelper(helper.AppendDocuments(new[]
            {
                new DocumentToScheme { Id = "7" }, new DocumentToScheme { Id = "8", DocumentName = "b" }, new DocumentToScheme { Id = "x" }
            }));
            // Id 7 is already present and is not added again, "x" is not numeric and is dropped,
            // and 8 is appended, giving [7, 8].
            Assert.Equal(new long[] { 7, 8 }, appended.GetDocumentsIds());
            // Removing 7 from [7, 8] leaves [8].
            Assert.Equal(new long[] { 8 }, new SchemeXmlHelper(appended.RemoveDocuments(new long[] { 7 })).GetDocumentsIds());
        }
    }
}
