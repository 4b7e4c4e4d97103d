/*
 * Drives the directory and administration forms through their own handlers against the test
 * database, then checks both the form state and what the data factories read back. Each test
 * builds a form and registers answers for the dialogs that a step will open before it triggers
 * that step by clicking a toolbar item or invoking a private handler by name. Small private
 * helpers find toolbar items, tab pages and editable text boxes, and simulate tree drops. Tests
 * that switch the static SecContext restore the previous context in finally blocks, so later tests
 * still run as the administrator.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Security;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Forms.NsiForms.Department;
using QuasaNex.Forms.NsiForms.DocumentType;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Forms.ArchiveForm;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.Other.BackgroundTask;
using QuasaNex.Forms.Other.Options;
using QuasaNex.Forms.Statistics;
using QuasaNex.Forms.Users;
using QuasaNex.NsiForms;
using QuasaNex.UserActivity.Admin;
using RalleRo.Data;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Tasks;
using Xunit;
using static QuasaNex.Tests.Ui;

namespace QuasaNex.Tests
{
    /// <summary>
    /// Directories and administration: the forms as the main window opens them, their dialogs answered
    /// the way a user would, on the test database.
    /// </summary>
    [Collection("main")]
    public class AdminTests
    {
        /// <summary>
        /// Lets reflection reach private fields such as StatForm's _orgId and the file dialog's
        /// controls in the licence test, as well as public ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;


        [Fact]
        public void Organizations_CounteragentIsCreatedEditedAndListedApartFromMyOrganizations()
        {
            // The answer for the edit card is registered before tsbAdd_Click runs, so the card is
            // handled while the click is still showing it.
            var form = new OrganizationForm(OrgFormOpenMode.EditCounteragent, "", false);
            Answer<OrganizationEditForm>(f =>
            {
                Get<TextBox>(f, "textBoxInn").Text = "7736207543";
                Get<TextBox>(f, "textBoxKpp").Text = "770401001";
                Get<TextBox>(f, "textBoxFullName").Text = "ООО \"Северный склад\"";
                Get<TextBox>(f, "textBoxShortName").Text = "Северный склад";
                Get<Button>(f, "buttonApply").PerformClick();
            });
            Click(form, "tsbAdd_Click");

            var row = new SubjectFactory().GetSubjectRow("7736207543", "770401001");
            Assert.Equal("Северный склад", row.ShortName);
            // A counteragent is stored with Master false, which is what keeps it out of the list
            // checked in the last assertion of this test.
            Assert.False(row.Master);

            var grid = Get<DataGridView>(form, "dataGridViewSubjects");
            // WinForms refuses a hidden cell as CurrentCell, so the first visible cell of the new
            // subject's row is chosen; this makes tsbEdit_Click act on that row.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((SubjectRow)r.DataBoundItem).Id == row.Id).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            Answer<OrganizationEditForm>(f =>
            {
                Get<TextBox>(f, "textBoxShortName").Text = "Северный склад №2";
                Get<Button>(f, "buttonApply").PerformClick();
            });
            Click(form, "tsbEdit_Click");

            Assert.Equal("Северный склад №2", new SubjectFactory().GetSubjectRow("7736207543", "770401001").ShortName);
            Assert.Contains(Get<BindingSource>(form, "bindingSourceSubject").Cast<SubjectRow>(), r => r.ShortName == "Северный склад №2");
            // A second form opened in EditMyOrg mode must not list the new counteragent.
            Assert.DoesNotContain(Get<BindingSource>(new OrganizationForm(OrgFormOpenMode.EditMyOrg), "bindingSourceSubject").Cast<SubjectRow>(), r => r.Id == row.Id);
        }

        [Fact]
        public void Organizations_TheMenuOfARightClickedRowEditsThatCounteragent()
        {
            var subjects = new SubjectFactory();
            // Reuses the counteragent if an earlier run already stored this INN and KPP and adds
            // it otherwise, so repeated runs on the same database still find exactly one row for
            // each.
            int Counteragent(string inn, string name) => subjects.GetSubjectRow(inn, "770401001")?.Id
                ?? subjects.AddSubject(new SubjectRow { Inn = inn, Kpp = "770401001", ShortName = name, FullName = "ООО " + name });
            var first = Counteragent("7736207550", "Склад Первый");
            var second = Counteragent("7736207568", "Склад Второй");
            var form = new OrganizationForm(OrgFormOpenMode.EditCounteragent, "", false);
            var grid = Get<DataGridView>(form, "dataGridViewSubjects");
            DataGridViewCell Cell(int id) => grid.Rows.Cast<DataGridViewRow>().Single(r => ((SubjectRow)r.DataBoundItem).Id == id).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            // The current cell is put on the first counteragent on purpose. The edit must then
            // follow the right-clicked row, not the current one.
            grid.CurrentCell = Cell(first);

            // The tick count makes the name new on every run, so the equality check cannot pass on
            // a value left by an earlier run.
            var name = "Склад Второй " + DateTime.Now.Ticks;
            var clicked = Cell(second);
            // Feeds the handler a right button press on the second row's first visible cell, as a
            // right click in the grid would.
            Call(form, "dataGridViewSubjects_CellMouseDown", grid, new DataGridViewCellMouseEventArgs(clicked.ColumnIndex, clicked.RowIndex, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
            Answer<OrganizationEditForm>(f =>
            {
                Get<TextBox>(f, "textBoxShortName").Text = name;
                Get<Button>(f, "buttonApply").PerformClick();
            });
            Click(form, "EditOrg_Click");

            // Only the right-clicked counteragent gets the new name; the first, which held the
            // current cell, keeps its old one.
            Assert.Equal(name, subjects.GetSubjectRow("7736207568", "770401001").ShortName);
            Assert.NotEqual(name, subjects.GetSubjectRow("7736207550", "770401001").ShortName);
        }

        [Fact]
        public void OrganizationCard_KeepsAWrongInnOpenAndAddsNothing()
        {
            var form = new OrganizationForm(OrgFormOpenMode.EditCounteragent, "", false);
            string error = null;
            Answer<OrganizationEditForm>(f =>
            {
                Get<TextBox>(f, "textBoxInn").Text = "1234567890";
                Get<TextBox>(f, "textBoxFullName").Text = "ООО \"Ошибка\"";
                // The card still open once the click is done shows the INN's error; then the user cancels.
                Answer<OrganizationEditForm>(open =>
                {
                    // Reads the error that the card's ErrorProvider attaches to the INN box while
                    // the card is still open after Apply.
                    error = Get<ErrorProvider>(open, "errorProvider1").GetError(Get<TextBox>(open, "textBoxInn"));
                    Get<Button>(open, "buttonCancel").PerformClick();
                });
                Get<Button>(f, "buttonApply").PerformClick();
            });
            Click(form, "tsbAdd_Click");

            Assert.Equal("Некорректный ИНН", error);
            // No subject with that INN is stored; the lookup passes a null KPP.
            Assert.Null(new SubjectFactory().GetSubjectRow("1234567890", null));
        }
    
        /// <summary>
        /// Searches the items of every ToolStrip placed directly on the container and returns the
        /// first whose text matches. First throws if none matches.
        /// </summary>
        static ToolStripItem Tool(Control container, string text) =>
            container.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text);

        /// <summary>
        /// Expects exactly one TabControl directly on the form; Single throws if there is none or
        /// more than one.
        /// </summary>
        static Control Tab(Form form, int index) => form.Controls.OfType<TabControl>().Single().TabPages[index];

        /// <summary>
        /// Assigns the values by position to the form's directly placed, non-read-only text boxes
        /// in Controls order. A null entry leaves that box as it is. With more values than boxes
        /// the indexer throws. For example, Fill(f, "a", null, null, "5") sets the first and fourth
        /// boxes only.
        /// </summary>
        static void Fill(Form form, params string[] values)
        {
            var boxes = form.Controls.OfType<TextBox>().Where(t => !t.ReadOnly).ToList();
            for (var i = 0; i < values.Length; i++) if (values[i] != null) boxes[i].Text = values[i];
        }

        static void Drop(TreeView tree, TreeNode dragged, TreeNode target, string handler)
        {
            // DragEventArgs carry screen coordinates, so a point two pixels inside the target
            // node's bounds is converted from tree coordinates to the screen.
            var p = tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            // Wraps the dragged TreeNode in a DataObject with Move as both the allowed and the
            // chosen effect, then calls the named drop handler on the tree's form.
            Call(tree.FindForm(), handler, tree, new DragEventArgs(new DataObject(dragged), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        static int NewCompany(string inn, string name) =>
            new SubjectFactory().AddSubject(new SubjectRow { Inn = inn, Kpp = inn.Substring(0, 4) + "01001", ShortName = name, FullName = name, Master = true });

        [Fact]
        public void Departments_AreBoundToTheSbisDepartmentsOfTheCompany()
        {
            var company = NewCompany("7707083893", "Банк Север");
            var general = new GeneralDepartmentFactory().SetDepartment(new GeneralDepart { Name = "Бухгалтерия", Alias = "Б", SubjectId = company });
            using (var db = new SafeKeepEntities())
            {
                // Registers the company as an Sbis organization and gives it one Sbis department,
                // which the form's treeViewSbis then offers under its root.
                db.Subject_SbisOrg.Add(new Subject_SbisOrg { id = company });
                db.SbisDepartment.Add(new SbisDepartment { Name = "Бухгалтерия СБИС", SubjectId = company, InnerId = "42", Code = "42" });
                db.SaveChanges();
            }

            var form = new DepartmentBind(company);
            form.Show();
            var trees = new[] { "treeViewHierarchy", "treeViewSbis" }.Select(n => Get<TreeView>(form, n)).ToArray();
            // Drags the Sbis department from under the Sbis root onto the root of the company's
            // department hierarchy.
            Drop(trees[0], trees[1].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Бухгалтерия СБИС"), trees[0].Nodes[0], "treeViewHierarchy_DragDrop");
            Click(form, "buttonApply_Click");
            form.Close();

            // Applying stores exactly one link for the general department, and that link is marked
            // with the Sbis flow type.
            var link = Assert.Single(new DepartmentLynxFactory().GetDepartmentLynxes(), l => l.GeneralId == general);
            Assert.Equal(QuasaNex.Domain.Items.DocFlow.FlowType.SbisFlow, link.TypeStorage);
            var again = new DepartmentBind(company);
            // On a fresh form the bound department is no longer free in the Sbis tree. Instead it
            // sits three levels deep in the hierarchy: general department, then the linked group,
            // then the department itself.
            Assert.Empty(Get<TreeView>(again, "treeViewSbis").Nodes[0].Nodes);
            Assert.Equal("Бухгалтерия СБИС", Get<TreeView>(again, "treeViewHierarchy").Nodes[0].Nodes[0].Nodes[0].Text);
        }

        [Fact]
        public void Departments_AGroupNodeDraggedOverTheServiceTreesIsRefused()
        {
            var company = NewCompany("7707083894", "Банк Юг");
            new GeneralDepartmentFactory().SetDepartment(new GeneralDepart { Name = "Касса", Alias = "К", SubjectId = company });
            using (var db = new SafeKeepEntities())
            {
                db.Subject_SbisOrg.Add(new Subject_SbisOrg { id = company });
                db.SbisDepartment.Add(new SbisDepartment { Name = "Касса СБИС", SubjectId = company, InnerId = "43", Code = "43" });
                db.SaveChanges();
            }

            using (var form = new DepartmentBind(company))
            {
                form.Show();
                var trees = new[] { "treeViewHierarchy", "treeViewSbis", "treeViewDiadoc" }.Select(n => Get<TreeView>(form, n)).ToArray();
                // Binds a department first so the hierarchy gains a group node that can be
                // dragged.
                Drop(trees[0], trees[1].Nodes[0].Nodes[0], trees[0].Nodes[0], "treeViewHierarchy_DragDrop");
                var group = trees[0].Nodes[0].Nodes[0]; // "Связанные подразделения СБИС"
                foreach (var tree in trees.Skip(1))
                {
                    var e = new DragEventArgs(new DataObject(group), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                    // Dragging the group node over each service tree must leave the effect at
                    // None. The coordinates stay zero because only the effect is checked.
                    Call(form, "treeViewAll_DragEnter", tree, e);
                    Assert.Equal(DragDropEffects.None, e.Effect);
                }
            }
        }

        [Fact]
        public void Departments_ADroppedDiadocDepartmentLeavesItsNamesakesFree()
        {
            var company = NewCompany("7707083895", "Банк Запад");
            new GeneralDepartmentFactory().SetDepartment(new GeneralDepart { Name = "Склад", Alias = "С", SubjectId = company });
            using (var db = new SafeKeepEntities())
            {
                // DbSet.Add returns the entity, so the new Diadoc organization can serve as the
                // navigation property of both departments that follow.
                var org = db.Subjects_DiadocOrg.Add(new Subjects_DiadocOrg { SubjectId = company, OrgId = Guid.NewGuid().ToString() });
                db.Subject_SbisOrg.Add(new Subject_SbisOrg { id = company });
                foreach (var dep in new[] { "dep-1", "dep-2" })
                    db.DiadocDepartment.Add(new DiadocDepartment { Subjects_DiadocOrg = org, Name = "Склад", DepartmentId = dep });
                db.SbisDepartment.Add(new SbisDepartment { Name = "Склад", SubjectId = company, InnerId = "44", Code = "44" });
                db.SaveChanges();
            }

            using (var form = new DepartmentBind(company))
            {
                form.Show();
                var trees = new[] { "treeViewHierarchy", "treeViewDiadoc", "treeViewSbis" }.Select(n => Get<TreeView>(form, n)).ToArray();
                // Takes the second of the two same-named Diadoc departments.
                var dragged = trees[1].Nodes[0].Nodes[1];
                Drop(trees[0], dragged, trees[0].Nodes[0], "treeViewHierarchy_DragDrop");

                // The very node object that was dragged must end up under the linked group in the
                // hierarchy.
                Assert.Same(dragged, trees[0].Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single());
                // Only the dragged Diadoc department leaves its tree; its namesake and the
                // same-named Sbis department stay free.
                Assert.Single(trees[1].Nodes[0].Nodes);
                Assert.Single(trees[2].Nodes[0].Nodes);
            }
        }

        [Fact]
        public void DocumentTypes_AreCreatedAndPutIntoAHierarchyThatPassesOnTheStoragePeriod()
        {
            using (var db = new SafeKeepEntities())
                if (!db.DocTypesGeneral.Any())
                {
                    // Types are numbered from the highest code, so the database holds one to begin with.
                    db.DocTypesGeneral.Add(new DocTypesGeneral { Name = "Прочие документы", Alias = "1", TypeCode = 1 });
                    db.SaveChanges();
                }
            var form = new DocumentTypeForm();
            // The first and fourth editable boxes get the name and the value 5; the two boxes
            // between them keep their defaults.
            Answer<DocTypeEdit>(f => { Fill(f, "Договоры аренды", null, null, "5"); f.AcceptButton.PerformClick(); });
            Tool(form, "Добавить").PerformClick();
            Answer<DocTypeEdit>(f => { Fill(f, "Допсоглашения аренды"); f.AcceptButton.PerformClick(); });
            Tool(form, "Добавить").PerformClick();
            var types = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();
            var parent = types.Single(t => t.Name == "Договоры аренды");
            // Entering 5 must store a StoragePeriod of 60.
            Assert.Equal(60, parent.StoragePeriod);

            Answer<DocumentTypeHierarchy>(f =>
            {
                var tree = Get<TreeView>(f, "treeViewHierarchy");
                var nodes = tree.Nodes.Descendants().ToList();
                // The confirmation that the drop raises is answered Yes, and the answer is
                // registered before the drop.
                AnswerMessage(DialogResult.Yes);
                // Drops the supplementary-agreement type onto the lease-contract type, making it a
                // child.
                Drop(tree, nodes.Single(n => n.Text == "Допсоглашения аренды"), nodes.Single(n => n.Text == "Договоры аренды"), "treeViewHierarchy_DragDrop");
                Click(f, "buttonApply_Click");
            });
            Tool(form, "Иерархия").PerformClick();

            var child = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().Single(t => t.Name == "Допсоглашения аренды");
            Assert.Equal(parent.Id, child.ParentId);
            // The child is asked to carry the parent's 60 even though no period was entered for
            // it.
            Assert.Equal(60, child.StoragePeriod);
        }

        [Fact]
        public void Options_AreSavedWithANewDatabaseConnection()
        {
            var form = new OptionsForm();
            Get<NumericUpDown>(form, "numericUpDownBackupTimeSpan").Value = 9;
            Get<CheckBox>(form, "checkBoxShowStartWizard").Checked = false;
            Answer<B2DbConnectionForm>(f =>
            {
                // The prompt raised while the connection form accepts is answered No; the answer
                // is registered first, as it comes during the AcceptButton click.
                AnswerMessage(DialogResult.No);
                Fill(f, "Архив филиала", "Host=localhost;Database=branch");
                f.AcceptButton.PerformClick();
            });
            Click(form, "tsbAdd_Click");
            // buttonOk_Click is what saves the options and the new connection; the assertions
            // below read them back from LocalSettings.
            Click(form, "buttonOk_Click");

            Assert.Equal(9, LocalSettings.Instance.DbBackupTimespan);
            Assert.False(LocalSettings.Instance.LaunchStartWizard);
            Assert.Contains(LocalSettings.GetB2DbConnectionList(), c => c.Name == "Архив филиала" && c.ConnectionString == "Host=localhost;Database=branch");
        }

        [Fact]
        public void Users_AreCreatedWithARoleAndChangeTheirPassword()
        {
            var users = new PermAdminForm();
            Answer<RoleNameForm>(f => { Fill(f, "Бухгалтер"); f.AcceptButton.PerformClick(); });
            // Roles are added from the toolbar on the second tab page; users are added from the
            // toolbar on the first.
            Tool(Tab(users, 1), "Добавить").PerformClick();
            var role = new RoleFactory().GetAllExplicit().Single(r => r.Name == "Бухгалтер");
            Answer<UserEditForm>(f =>
            {
                // Fills login, surname and first name, skips two boxes and puts the password into
                // the sixth editable box.
                Fill(f, "ivanova", "Иванова", "Анна", null, null, "зима-2024");
                var roles = f.Controls.OfType<CheckedListBox>().Single();
                // Checks the new role's entry, found by matching Id among the list's RoleEdit
                // items.
                roles.SetItemChecked(roles.Items.Cast<RoleEdit>().ToList().FindIndex(r => r.Id == role.Id), true);
                f.AcceptButton.PerformClick();
            });
            Tool(Tab(users, 0), "Добавить").PerformClick();

            // Login returns 0 for the new user with the password just set and hands back the
            // principal, which must carry the role.
            Assert.Equal(0, new LoginFactory().Login("ivanova", "зима-2024", LoginModeEnum.Password, out var user));
            Assert.True(user.UserRolesExt.ContainsKey(role.Id));
            Assert.Contains(new UserFactory().GetUsers(), u => u.UserName == "ivanova" && u.UserRoles.Any(r => r.Id == role.Id));

            // Keeps the administrator's context so the finally block can restore it. The password
            // form below then acts for the new user.
            var admin = SecContext.Obj;
            SecContext.InitSecContext(SecContext.Build(null, new ConcurrentDictionary<int, RoleInfo>(), user));
            try
            {
                Answer<PasswordChangeForm>(f =>
                {
                    // A wrong old password is tried first. Its message is answered OK, and the
                    // form must still be visible after the click.
                    Fill(f, "лето", "весна-2025", "весна-2025");
                    AnswerMessage(DialogResult.OK);
                    f.AcceptButton.PerformClick();
                    Assert.True(f.Visible);
                    // Only the old-password box is refilled, with the correct value. The new
                    // password typed before is kept, and the second accept closes the form with
                    // OK.
                    Fill(f, "зима-2024");
                    f.AcceptButton.PerformClick();
                });
                Assert.Equal(DialogResult.OK, new PasswordChangeForm().ShowDialog());
            }
            finally { SecContext.InitSecContext(admin); }
            // After the change the old password gets result 2 and the new one gets 0.
            Assert.Equal(2, new LoginFactory().Login("ivanova", "зима-2024", LoginModeEnum.Password, out _));
            Assert.Equal(0, new LoginFactory().Login("ivanova", "весна-2025", LoginModeEnum.Password, out _));
        }

        [Fact]
        public void UserActionLog_ShowsTheActionsOfThePeriod()
        {
            var log = new UserActionLoggerFactory();
            log.Create(new UserActionInfo { ActionType = UserActionType.BlockUser, AppUserName = "admin", Comment = "Заблокирован petrov", LogDateTime = DateTime.UtcNow });
            // The second entry is dated a year back, so the period the log form loads by default
            // must leave it out.
            log.Create(new UserActionInfo { ActionType = UserActionType.Login, AppUserName = "admin", Comment = "Вход год назад", LogDateTime = DateTime.UtcNow.AddYears(-1) });

            var form = new UserActionLogForm();
            form.LoadData();

            // The grid's DataSource is a List of UserActionInfo, so the shown comments can be read
            // straight from it.
            var shown = ((System.Collections.Generic.List<UserActionInfo>)Get<DataGridView>(form, "_grid").DataSource).Select(r => r.Comment).ToList();
            Assert.Contains("Заблокирован petrov", shown);
            Assert.DoesNotContain("Вход год назад", shown);
        }

        [Fact]
        public void BackgroundTasks_AreCreatedForTheBackgroundProgramAndListed()
        {
            var form = new BackgroundTaskListForm();
            Answer<TaskForm>(f =>
            {
                // Fills task name, init type, login and password, skipping the third box; the grid
                // row adds one box with its name.
                Fill(f, "night-diadoc", "1", null, "robot", "secret");
                f.Controls.OfType<DataGridView>().Single().Rows.Add("box-1@diadoc.ru", "Банк Север");
                f.AcceptButton.PerformClick();
            });
            Tool(form, "Добавить").PerformClick();

            var task = new BackgroundTaskFactory().GetTaskList().Single(t => t.TaskName == "night-diadoc");
            // The task's settings are stored as XML, and the filled values must appear as
            // attributes of Unloading/Diadoc/Boxes with one Box element per grid row.
            var boxes = System.Xml.Linq.XDocument.Parse(task.TaskXml).Root.Element("Unloading").Element("Diadoc").Element("Boxes");
            Assert.Equal(new[] { "1", "robot", "secret" }, new[] { "InitType", "Login", "Password" }.Select(a => boxes.Attribute(a).Value));
            Assert.Equal("box-1@diadoc.ru", boxes.Element("Box").Attribute("Id").Value);
            // The list form must show the new task after the add.
            Assert.Contains(task.Id, ((System.Collections.Generic.List<BackgroundTaskDom>)form.Controls.OfType<DataGridView>().Single().DataSource).Select(t => t.Id));
        }

        /// <summary>The main window's "Фоновые задачи по расписанию" is the administrator's: a user whose role grants only receiving from Diadoc is refused.</summary>
        [Fact]
        public void BackgroundTasks_AreRefusedToAUserWithOnlyTheDiadocRightAndOpenForTheAdmin()
        {
            var admin = SecContext.Obj;
            // Builds a role with a single block under the GlobalRoot key holding the DiadocRecieve
            // permission only.
            var role = new RoleInfo { Id = 1, BlockDict = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PermBlockInfo>>
                { [PermBlockInfo.GetKey(PermBlockType.GlobalRoot, 0)] = new System.Collections.Generic.List<PermBlockInfo> { new PermBlockInfo { V1 = (int)GlobalPermissions.DiadocRecieve, M1 = -1 } } } };
            var user = new B2UserPrincipal { UserName = "diadoc", UserType = QuasaNex.Domain.Items.Security.User.Enums.UserType.User, UserRolesExt = { [role.Id] = "Получение из Диадок" } };
            using (var main = new MainForm())
            {
                var item = Get<ToolStripMenuItem>(main, "ToolStripMenuItemBackground");
                string refusal = null;
                SecContext.InitSecContext(SecContext.Build(new PermBlockInfo(), new ConcurrentDictionary<int, RoleInfo> { [role.Id] = role }, user));
                try
                {
                    // Confirms that the context really grants the Diadoc right, so the refusal
                    // below comes from the menu item's own check.
                    Assert.True(SecContext.Obj.IsGrantForGlobal(GlobalPermissions.DiadocRecieve));
                    // The refusal box is picked out by the name MessageBoxForm; its title is kept
                    // and it is closed with OK.
                    Answer<Form>(f => { refusal = f.Text; f.DialogResult = DialogResult.OK; }, "MessageBoxForm");
                    item.PerformClick();
                }
                finally { SecContext.InitSecContext(admin); }
                Assert.Equal("Баланс-2: Архив ЭДО. Проверка полномочий", refusal);

                var opened = false;
                // With the administrator back in place, the same menu item must open the task list
                // form instead.
                Answer<BackgroundTaskListForm>(f => { opened = true; f.Close(); });
                item.PerformClick();
                Assert.True(opened);
            }
        }
    
        [Fact]
        public void Statistics_ReportCountsTheCompanyDocumentsOfThePeriod()
        {
            var company = NewCompany("7728168971", "Альфа Север");
            // Two of the three scan documents fall inside the picker range and the third falls a
            // year earlier, so the report's count cell must read 2.
            foreach (var date in new[] { new DateTime(2024, 3, 15), new DateTime(2024, 4, 2), new DateTime(2023, 5, 5) })
                new RalleRo.Data.Factories.FactFlows.ScanFlowFactory().SetScanFlow(new QuasaNex.Domain.Items.Dossier.ScanFlowRow { Name = "Акт", DocDate = date, OrganizationId = company });
            var form = new StatForm();
            // The organization is held in the private field _orgId, set here through reflection.
            typeof(StatForm).GetField("_orgId", Any).SetValue(form, company);
            Get<CheckBox>(form, "IncludeDiadocCheckBox").Checked = Get<CheckBox>(form, "IncludeSbisCheckBox").Checked = false;
            Get<CheckBox>(form, "IncludeFileCheckBox").Checked = true;
            Get<DateTimePicker>(form, "BeginDateDateTimePicker").Value = new DateTime(2024, 1, 1);
            Get<DateTimePicker>(form, "EndDateDateTimePicker").Value = new DateTime(2024, 12, 31);
            var cwd = Environment.CurrentDirectory;
            // The report page and its scripts are read from the program folder's Statistics, as the program starts there.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                // BuildStatFile returns the path of the written HTML. The template markers
                // ~Chart.js~ and ~body~ must be replaced, and the chart script must be present.
                var html = File.ReadAllText((string)Call(form, "BuildStatFile"));
                Assert.Contains("Документы, загруженные с диска", html);
                Assert.Contains("new Chart(", html);
                Assert.DoesNotContain("~Chart.js~", html);
                Assert.Matches(@"Количество документов в базе данных</td><td>2</td>", html);
                Assert.DoesNotContain("~body~", html);
            }
            finally { Environment.CurrentDirectory = cwd; }
        }

        [Fact]
        public void AnnihilationAct_IsMadeForDocumentsPastTheirStorageDateAndViewed()
        {
            var company = NewCompany("7702070139", "Банк Восток");
            var dates = new[] { new DateTime(2014, 2, 10), new DateTime(2015, 6, 1) };
            // Each document's storage date is five years after its document date, which puts both
            // past their storage date.
            var ids = dates.Select(d => new RalleRo.Data.Factories.FactFlows.ScanFlowFactory().SetScanFlow(new QuasaNex.Domain.Items.Dossier.ScanFlowRow
                { Name = "Накладная", DocNum = "Н-" + d.Year, DocDate = d, OrganizationId = company, StorageDate = d.AddYears(5) })).ToArray();
            // The act as the search form's menu makes it for the selected documents.
            var row = new ArchiveAnnihilActRow { FlowDocIds = ids, OrgId = company };
            Answer<AnnihilActForm>(f =>
            {
                Get<TextBox>(f, "textBoxNumber").Text = "7";
                Get<TextBox>(f, "textBoxDescrption").Text = "Истек срок хранения";
                AnswerMessage(DialogResult.Yes);
                Click(f, "buttonAccept_Click");
            });
            // Opening the act in New mode for the selected documents must end with OK once the
            // confirmation is answered Yes.
            Assert.Equal(DialogResult.OK, new AnnihilActForm(AnnihilActFormMode.New, row).ShowDialog());
            Assert.True(ArchiveAnnihilActFactory.IsAnnihilated(ids));
            // Each document's archive state must have its second flag set after the act.
            Assert.All(ArchiveAnnihilActFactory.ArchiveStateDoc(ids), d => Assert.True(d.Item2));

            var acts = new ViewAnnihilActForm();
            acts.LoadData();
            var grid = Get<DataGridView>(acts, "_grid");
            // The act is found by row.Id, the id that saving the act wrote back into the row
            // object.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ViewArchiveAnnihilActRow)r.DataBoundItem).Id == row.Id).Cells[0];
            System.Collections.Generic.List<AnnihilDocInfo> docs = null;
            Answer<AnnihilActForm>(f =>
            {
                docs = (System.Collections.Generic.List<AnnihilDocInfo>)Get<DataGridView>(f, "dataGridViewDocs").DataSource;
                // The act is only viewed, so the form is closed with Cancel after its document
                // list has been read.
                f.DialogResult = DialogResult.Cancel;
            });
            Call(acts, "OpenAct");
            // The act lists each document with its own date.
            Assert.Equal(dates.Select(d => d.ToString("d")), docs.OrderBy(d => d.Id).Select(d => d.DocDate));
            // The number typed into the act, 7, is stored as its FlowNumber.
            Assert.Equal("7", new ArchiveAnnihilActFactory().GetAnnihilAct(row.Id).FlowNumber);
        }

        [Fact]
        public void Licences_TheFormRefusesAnUnverifiedFile()
        {
            var file = Path.Combine(Path.GetTempPath(), "LicB2_unsigned.oilic");
            // The licence file carries no signature, so applying it must be refused.
            File.WriteAllText(file, "<License><RegCard><Product><ProductCode2>B2_EdSafeKeep</ProductCode2><To>2099-01-01</To><ProductKeys/></Product></RegCard></License>");
            var form = new QuasaNex.Forms.Other.License.License();
            string shown = null;
            // The file is chosen in the form's open dialog, as a user picks it.
            Answer<Form>(f =>
            {
                // The open dialog's form keeps its FileDialog in the private field owner; the file
                // name box and the open button are private fields of FileDialog reached through
                // reflection.
                var dialog = f.GetType().GetField("owner", Any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = file;
                // Registered before the open button is pressed, so the error box raised by the
                // chosen file is caught, its title kept and the box closed with OK.
                Answer<Form>(box => { shown = box.Text; box.DialogResult = DialogResult.OK; }, "MessageBoxForm");
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
            }, "DialogForm");
            Click(form, "buttonSetLicense_Click");
            // Deletes the temporary licence file before the assertions, so it goes even when an
            // assertion fails.
            File.Delete(file);

            Assert.Equal("Ошибка ввода лицензии", shown);
            // The refused file must leave no licence in the database.
            Assert.Empty(new RalleRo.Data.Factories.License.LicenseFactory().FetchLicenseView());
        }
    }
}
