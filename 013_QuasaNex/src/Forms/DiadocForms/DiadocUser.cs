/*
 * Shows, in a two-level tree, the employees of each organization that the current Diadoc
 * connection can reach, and lets the user block, unblock or delete an employee in one organization
 * or in all of them. On load, InitDiadocApi opens a connection dialog when there is no connection
 * yet. InitTree then fetches organizations, employees and departments and fills the tree: root
 * nodes carry an OrgNodeItem with box and organization ids, and child nodes carry the Employee
 * itself. Selecting a node sets CanBlock and CanRemove, which enable the toolbar actions. Search
 * criteria come from a separate dialog: SetFilters matches them against node text, NodesInSearch
 * and InSearchIdx drive the up and down buttons, and IsMinimalView switches between pruning the
 * tree and a full reload with highlights.
 */
using Diadoc.Api;
using Diadoc.Api.Proto;
using DiadocApiAction.ApiCommand;
using QuasaNex.Core.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.DiadocForms
{
    using Diadoc.Api.Proto.Departments;
    using Diadoc.Api.Proto.Employees;
    using DiadocApiAction;
    using DiadocUserManager;
    using NLog;

    public partial class DiadocUser : Form
    {
        /// <summary>
        /// NLog logger for this class; the catch blocks around Diadoc API calls write their
        /// exceptions here rather than showing them to the user.
        /// </summary>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// ChangeView reads two stored images through this manager, one filed under the hidden
        /// toolStripFakeButton1's key, to swap the view button's icon.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(DiadocUser));
        /// <summary>
        /// Last text searched by SearchInBranches; when the text box differs from it, cycling
        /// restarts at the first match.
        /// </summary>
        private string seachSubs;
        /// <summary>
        /// Position of the current match in SearchInBranches' cycle, wrapping to 0 after the last
        /// match.
        /// </summary>
        private int nodeItteration;
        /// <summary>
        /// Null means no employee is selected, which disables the remove button; true and false are
        /// not told apart.
        /// </summary>
        private bool? canRemove;
        /// <summary>
        /// Null disables the block button; true means the selected employee is not blocked, false
        /// means they are.
        /// </summary>
        private bool? canBlock;
        private bool searchOn;
        /// <summary>
        /// True while the tree is pruned to search matches; always set through IsMinimalView so the
        /// view button's icon follows.
        /// </summary>
        private bool isMinimalView;
        /// <summary>
        /// Criteria returned by the DiadocUserFind dialog; SetFilters matches its LastName and
        /// Email against node text. It starts with a new, empty FinderParam.
        /// </summary>
        private FinderParam FinderParams { get; set; } = new FinderParam();

        /// <summary>
        /// Only stores the login and key; connecting and building the tree wait for the Load
        /// handler.
        /// </summary>
        public DiadocUser(string localUserLogin, string diadocApiKey)
        {
            InitializeComponent();
            LocalUserLogin = localUserLogin;
            DiadocApiKey = diadocApiKey;
        }

        /// <summary>
        /// Builds the tree at once, with LocalUserLogin and DiadocApiKey left null; the Load
        /// handler still runs later and calls InitDiadocApi and InitTree again.
        /// </summary>
        public DiadocUser()
        {
            InitializeComponent();
            InitTree();
        }

        /// <summary>
        /// Organizations fetched by the last InitTree; the block-all and delete-all actions loop
        /// over this list as loaded, not over a fresh one.
        /// </summary>
        private OrganizationList MyOrganizations
        {
            get;
            set;
        }

        /// <summary>
        /// Any non-null value enables the remove split button, and null disables it.
        /// </summary>
        private bool? CanRemove
        {
            get => canRemove;
            set
            {
                canRemove = value;
                toolStripSplitButtonRemove.Enabled = canRemove != null;
            }
        }

        /// <summary>
        /// Null disables the whole block button. Otherwise true enables the two block items and
        /// disables the two unblock items, and false does the reverse, so selecting a blocked
        /// employee leaves only the unblock items clickable.
        /// </summary>
        private bool? CanBlock
        {
            get => canBlock;

            set
            {
                canBlock = value;
                if(canBlock == null)
                {
                    toolStripSplitButtonBlock.Enabled = false;
                    return;
                }
                toolStripSplitButtonBlock.Enabled = true;
                toolStripMenuItemBlockCurrent.Enabled = toolStripMenuItemBlockAll.Enabled = canBlock.Value;
                toolStripMenuItemUnblockCurrent.Enabled = toolStripMenuItemUnblockAll.Enabled = !canBlock.Value;
            }
        }

        /// <summary>
        /// Setting this also swaps the view button's icon and tooltip through ChangeView.
        /// </summary>
        private bool IsMinimalView
        {
            get => isMinimalView;
            set
            {
                isMinimalView = value;
                ChangeView(isMinimalView);
            }
        }

        /// <summary>
        /// Set at the end of a successful InitTree from the tree's descendants; SetFilters searches
        /// this value, so filters run against the tree as last loaded.
        /// </summary>
        private IEnumerable<TreeNode> NodesCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Matches from the last SetFilters call, in the order SetFilters returns them; the up and
        /// down buttons step through this list.
        /// </summary>
        private List<TreeNode> NodesInSearch { get; set; }

        /// <summary>
        /// Index into NodesInSearch of the current match; reset to 0 whenever a new filter is
        /// applied.
        /// </summary>
        private int InSearchIdx { get; set; }

        /// <summary>
        /// Static, so the login copied from the connection dialog outlives this form and is shared
        /// by all instances.
        /// </summary>
        public static string BackLogin { get; private set; }
        /// <summary>
        /// The host receives user-facing log messages through this event, raised by WriteLogRecord.
        /// </summary>
        public event EventHandler<RecordItemEventArgs> LogRecord;

        /// <summary>
        /// Replaces all nodes with a single placeholder node that has no tag.
        /// </summary>
        private void InitEmptyTree()
        {
            treeViewEmployees.Nodes.Clear();
            treeViewEmployees.Nodes.Add(new TreeNode("Список организаций и сотрудников пуст"));
        }

        /// <summary>
        /// Set to true by InitTree when no connection could be made, so a caller can tell the form
        /// has nothing to show.
        /// </summary>
        public bool DoQuit
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns whether a Diadoc connection exists, opening DiadocInitForm modally only when
        /// there is none.
        /// </summary>
        private static bool InitDiadocApi(string localUserLogin, string diadocApiKey)
        {
            // Any connection other than None is treated as already set up, and the dialog is
            // skipped. The client id is set before the dialog opens, so the dialog sees it.
            if (DiadocApiAction.DiadocInstance.CurrentApi.ConnectionBy != ConnectionMethod.None)
            {
                return true;
            }

            DiadocApiAction.DiadocInstance.CurrentClientId = diadocApiKey;
            DiadocInitForm diadocInitForm = new DiadocInitForm(localUserLogin, diadocApiKey);
            diadocInitForm.ShowDialog();
            // BackLogin is copied only for a connection by login. It is static, so it stays set after
            // this form closes.
            if (DiadocApiAction.DiadocInstance.CurrentApi.ConnectionBy == ConnectionMethod.ByLogin)
            {
                BackLogin = diadocInitForm.BackLogin;
            }
            // Success means the dialog left the API in some state other than None.
            return DiadocApiAction.DiadocInstance.CurrentApi.ConnectionBy != ConnectionMethod.None;
        }

        private bool SearchOn { get => searchOn; set => searchOn = value; }

        public string LocalUserLogin { get; }

        public string DiadocApiKey { get; }

        /// <summary>
        /// Fills the tree from the API: it tries an automatic connection first, then builds one
        /// root node per organization with that organization's employees under it.
        /// </summary>
        private void InitTree()
        {
            // The automatic connection is attempted only when there is none, so an existing
            // connection is reused as it is.
            if (DiadocApiAction.DiadocInstance.CurrentApi.ConnectionBy == ConnectionMethod.None)
                DiadocApiAction.DiadocInstance.CurrentApi.AutoInitDiadoc(false);

            // The status label shows the connection status text whether or not the connection
            // worked.
            toolStripLabelConnectStatus.Text = DiadocApiAction.DiadocInstance.CurrentApi.ConnectStatus;
            // Still unconnected: warn, set DoQuit, log and return without touching the tree, so
            // any earlier nodes stay.
            if (DiadocApiAction.DiadocInstance.CurrentApi.ConnectionBy == ConnectionMethod.None)
            {
                MessageBox.Show("Необходимо произвести авторизацию в системе Диадок.", "Вход в Диадок", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DoQuit = true;
                WriteLogRecord("Неудача при входе в Диадок. Статус соединения: " + DiadocApiAction.DiadocInstance.CurrentApi.ConnectStatus);
                return;
            }
            // The previous cursor is saved so the finally block can restore it on every path
            // through the try.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            WriteLogRecord("Успешный вход в Диадок. Статус соединения: " + DiadocApiAction.DiadocInstance.CurrentApi.ConnectStatus);

            try
            {
                // Clearing first keeps a reload from adding a second copy of every organization.
                treeViewEmployees.Nodes.Clear();
                MyOrganizations = new OrganizationCommand().GetMyOrganizations();
                // A null or empty list leaves one placeholder node, so the check in the finally
                // block finds a node and shows no second message.
                if (MyOrganizations == null || MyOrganizations.Organizations.Count == 0)
                {
                    MessageBox.Show("Не удалось получить список организаций для этого соединения с Диадок.\nПроверьте разрешения.", "Список организаций", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    treeViewEmployees.Nodes.Add(new TreeNode("Список организаций и сотрудников пуст"));
                    return;
                }
                // Organizations are sorted by short name, and each is loaded on its own so one
                // failure does not stop the others.
                foreach (var org in MyOrganizations.Organizations
                                                .OrderBy(o => o.ShortName))
                {
                    TreeNode nodeFormOrg = CreateOrgTreeNode(org);
                    try
                    {
                        // Both calls use the box id stored on the organization node, which is null
                        // when the organization has no box.
                        List<Employee> employees = new DiadocUserCommand().GetEmployees(((OrgNodeItem)nodeFormOrg.Tag).BoxId);
                        List<Department> departments = new OrganizationCommand().GetDepartments(((OrgNodeItem)nodeFormOrg.Tag).BoxId);

                        // Employees are sorted by last name; an employee with no FullName gets a
                        // null key, which the default string comparer sorts first.
                        foreach (var empl in employees.OrderBy(o => o.User.FullName?.LastName))
                        {
                            // The department is found by the id in the employee's permissions;
                            // with no match the name is null and the text after the colon is
                            // empty.
                            Department dep = departments.FirstOrDefault(f => f.Id == empl.Permissions.UserDepartmentId);
                            nodeFormOrg.Nodes.Add(CreateEmployeeTreeNode(empl, dep?.Name));
                        }
                    }
                    catch (Exception)
                    {
                        // A failure for one organization leaves a placeholder child with no tag
                        // under it, and the loop goes on to the next organization.
                        nodeFormOrg.Nodes.Add(new TreeNode("Не удалось получить список сотрудников"));
                    }

                    treeViewEmployees.Nodes.Add(nodeFormOrg);
                }

                treeViewEmployees.ExpandAll();
                treeViewEmployees.Select();
                // Captured only after every organization has been added, so searches see the whole
                // tree.
                NodesCollection = treeViewEmployees.Nodes.Descendants();
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
            finally
            {
                // No nodes here means an exception hit before any organization was added; a
                // message and a placeholder are shown in that case.
                if (treeViewEmployees.Nodes.Count == 0)
                {
                    MessageBox.Show("Не удалось получить список организаций для этого подключения к Диадок.\nПроверьте разрешения.", "Список организаций", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    treeViewEmployees.Nodes.Add(new TreeNode("Список организаций и сотрудников пуст"));
                }
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// The tag keeps the first box's id, or null when the organization has no boxes, plus the
        /// organization id that block-all uses to find this node's organization.
        /// </summary>
        private TreeNode CreateOrgTreeNode(Organization org)
        {
            return new TreeNode
            {
                Tag = new OrgNodeItem
                {
                    BoxId = org.Boxes.FirstOrDefault()?.BoxId,
                    OrgId = org.OrgId
                },
                NodeFont = new Font(treeViewEmployees.Font, FontStyle.Underline),
                Text = org.ShortName,
                ImageIndex = 2,
                SelectedImageIndex = 2
            };
        }

        /// <summary>
        /// Builds text such as "(login) Last First Middle: Department; Position", with a blocked
        /// marker at the end when access is blocked. Searches match against this text, so login,
        /// names, department and position are all searchable. Icon 5 for administrators wins over
        /// icon 1 for blocked, and icon 0 is the default.
        /// </summary>
        private static TreeNode CreateEmployeeTreeNode(Employee empl, string dep)
        {
            return new TreeNode("(" + (string.IsNullOrEmpty(empl.User.Login) ? "нет e-mail" : empl.User.Login) + ") " + empl.User.FullName?.LastName + " " + empl.User.FullName?.FirstName + " " + empl.User.FullName?.MiddleName + ": " + dep + "; " + empl.Position + (empl.Permissions.AuthorizationPermission.IsBlocked ? "; ЗАБЛОКИРОВАН" : ""))
            {
                Tag = empl,
                ImageIndex = empl.Permissions.IsAdministrator ? 5 : empl.Permissions.AuthorizationPermission.IsBlocked ? 1 : 0,
                SelectedImageIndex = empl.Permissions.IsAdministrator ? 5 : empl.Permissions.AuthorizationPermission.IsBlocked ? 1 : 0
            };
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            WriteLogRecord("Xtr");
            // Expands every organization so all employees show.
            treeViewEmployees.ExpandAll();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Collapses the tree so only organization nodes show.
            treeViewEmployees.CollapseAll();
        }

        private void toolStripMenuItemCurrOrg_Click(object sender, EventArgs e)
        {
            RemoveEmployee();
        }

        /// <summary>
        /// Deletes the selected employee from the organization of its parent node after a
        /// confirmation whose default answer is No. Root nodes are ignored. The node leaves the
        /// tree only after DeleteEmployee returns, so a failed call is just logged and the tree is
        /// unchanged.
        /// </summary>
        private void RemoveEmployee()
        {
            TreeNode selected = treeViewEmployees.SelectedNode;
            if (selected == null || selected?.Level == 0) return;
            Employee selectedEmpl = (Employee)selected.Tag;
            if (MessageBox.Show("Удалить сотрудника из организации " + selected.Parent.Text + "?", "Удаление сотрудника", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                string selectedEmplUserId = selectedEmpl.User.UserId;
                string selectedOrgBox = ((OrgNodeItem)selected.Parent.Tag).BoxId;
                string selectedOrgName = selected.Parent.Text;
                try
                {
                    new DiadocUserCommand().DeleteEmployee(selectedOrgBox, selectedEmplUserId);
                    treeViewEmployees.Nodes.Remove(selected);
                    WriteLogRecord("Cотрудник " + selectedEmpl.User.Login + " удален из организации " + selectedOrgName);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Deletes the selected employee's user id from every organization in MyOrganizations,
        /// using each one's first box. An organization that has no box or whose call fails is
        /// skipped silently, and the whole tree is then reloaded so it shows the result.
        /// </summary>
        private void toolStripMenuItemAllOrg_Click(object sender, EventArgs e)
        {
            TreeNode selected = treeViewEmployees.SelectedNode;
            if (selected == null || selected?.Level == 0) return;

            if (MessageBox.Show("Удалить сотрудника из всех организаций списка?", "Удаление сотрудника", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                DiadocUserCommand diadocUserCommand = new DiadocUserCommand();
                string selectedEmplUserId = ((Employee)selected.Tag).User.UserId;
                foreach (var org in MyOrganizations.Organizations)
                {
                    try
                    {
                        string box = org.Boxes.First().BoxId;
                        diadocUserCommand.DeleteEmployee(box, selectedEmplUserId);
                    }
                    catch (Exception) { }
                }
                InitTree();
            }
        }



        /// <summary>
        /// Steps through the text box's matches one at a time through SearchInBranches.
        /// </summary>
        private void toolStripDropDownButtonSearch_Click(object sender, EventArgs e)
        {
            SearchInBranches();
        }

        /// <summary>
        /// Runs when Enter is pressed in the search text box: a case-insensitive, trimmed substring
        /// match over the text of employee-level nodes.
        /// </summary>
        private void SearchHighLights()
        {
            if (string.IsNullOrEmpty(toolStripTextBoxSearch.Text))
            {
                return;
            }

            // Every background is reset first, so highlights from an earlier search do not linger,
            // even when this search finds nothing.
            treeViewEmployees.Nodes.Descendants().ToList().ForEach(fe => fe.BackColor = Color.Transparent);
            IEnumerable<TreeNode> collectionWithText = treeViewEmployees.Nodes.Descendants()
                                                                    .Where(w => w.Level > 0 && w.Text.ToLower().Contains(toolStripTextBoxSearch.Text.ToLower().Trim()));

            if (collectionWithText.Count() == 0)
            {
                MessageBox.Show("Поиск не дал результатов", "Поиск сотрудников", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Each match is highlighted and its organization expanded so it can be seen, and the
            // first match is selected.
            collectionWithText.ToList().ForEach(fe => { fe.BackColor = Color.LemonChiffon; fe.Parent.Expand(); });
            treeViewEmployees.SelectedNode = collectionWithText.FirstOrDefault();
            treeViewEmployees.Focus();
        }

        /// <summary>
        /// Highlights the SetFilters matches on a freshly loaded tree. With no match, the
        /// navigation buttons and the counter label are hidden and nothing is highlighted.
        /// Otherwise the label shows the count, for example 3 matches give "Найдено сотрудников:
        /// 3", and the first match becomes the current one.
        /// </summary>
        private void NewSearchHighLights()
        {
            NodesInSearch = SetFilters().ToList();

            if (NodesInSearch.Count() == 0)
            {
                toolStripButtonDown.Visible = toolStripButtonUp.Visible = false;
                labelFilterOn.Visible = false;
                return;
            }
            toolStripButtonDown.Visible = toolStripButtonUp.Visible = true;
            labelFilterOn.Visible = true;
            labelFilterOn.Text = string.Format("Найдено сотрудников: {0} ", NodesInSearch.Count);
            treeViewEmployees.Nodes.Descendants().ToList().ForEach(fe => fe.BackColor = Color.Transparent);
            NodesInSearch.ForEach(fe => { fe.BackColor = Color.LemonChiffon; fe.Parent.Expand(); });
            treeViewEmployees.SelectedNode = NodesInSearch.FirstOrDefault();
            InSearchIdx = 0;
            treeViewEmployees.Focus();
        }

        /// <summary>
        /// A node matches when its lowercased text contains the trimmed last name or the trimmed
        /// email; a criterion takes part only when it is non-empty, so with both empty nothing
        /// matches. Union keeps last-name matches first, adds email-only matches after them, and
        /// lists a node that matches both only once.
        /// </summary>
        private IEnumerable<TreeNode> SetFilters()
        {
            var byLastNames = NodesCollection.Where(w => w.Level > 0 && !string.IsNullOrEmpty(FinderParams.LastName) && w.Text.ToLower().Contains(FinderParams?.LastName.ToLower().Trim()));
            var byEmails = NodesCollection.Where(w => w.Level > 0 && !string.IsNullOrEmpty(FinderParams.Email) && w.Text.ToLower().Contains(FinderParams.Email.ToLower().Trim()));
            return byLastNames.Union(byEmails);
        }

        /// <summary>
        /// Prunes the current tree to the filter matches. With no match it shows a message and sets
        /// IsMinimalView back to false, so the icon reverts and the next toggle prunes again.
        /// </summary>
        private void MinimalisticView()
        {
            NodesInSearch = SetFilters().ToList();

            if (NodesInSearch.Count() == 0)
            {
                MessageBox.Show("Не удалось найти сотрудников по указанным условиям поиска.", "Не найдены сведения", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                IsMinimalView = false;
                toolStripButtonDown.Visible = toolStripButtonUp.Visible = false;
                labelFilterOn.Visible = false;
                return;
            }

            toolStripButtonDown.Visible = toolStripButtonUp.Visible = true;
            labelFilterOn.Visible = true;
            labelFilterOn.Text = string.Format("Найдено сотрудников: {0} ", NodesInSearch.Count);

            NodesInSearch.Select(s => ((OrgNodeItem)s.Parent.Tag).OrgId).Distinct().ToList();
            // The list is built before the loop, so removing nodes does not change the sequence
            // being walked. Each employee-level node that is not a match is removed; organization
            // nodes stay, even if they end up empty.
            treeViewEmployees.Nodes.Descendants().ToList().ForEach(f =>
            {
                if (f.Level == 1 && !NodesInSearch.Any(a => a == f)) treeViewEmployees.Nodes.Remove(f);
            });
            treeViewEmployees.SelectedNode = NodesInSearch.FirstOrDefault();
            InSearchIdx = 0;
            treeViewEmployees.ExpandAll();
            treeViewEmployees.Refresh();
        }

        /// <summary>
        /// Each call selects the next node whose text contains the text box's text, wrapping around
        /// at the end.
        /// </summary>
        private void SearchInBranches()
        {
            if (string.IsNullOrEmpty(toolStripTextBoxSearch.Text))
            {
                return;
            }
            // Matching uses the text box, which also decides whether the cycle restarts.
            IEnumerable<TreeNode> collectionWithText = treeViewEmployees.Nodes.Descendants().Where(w => w.Level > 0 && w.Text.ToLower().Contains(toolStripTextBoxSearch.Text.ToLower().Trim()));
            if (collectionWithText.Count() == 0)
            {
                return;
            }

            if (seachSubs != toolStripTextBoxSearch.Text)
            {
                seachSubs = toolStripTextBoxSearch.Text;
                treeViewEmployees.SelectedNode = collectionWithText.First();
                nodeItteration = 0;
            }
            else
            {
                // Same text as last time: with 3 matches, nodeItteration goes 0, 1, 2 and then
                // back to 0.
                nodeItteration = collectionWithText.Count() - 1 == nodeItteration ? 0 : nodeItteration + 1;
                treeViewEmployees.SelectedNode = collectionWithText.ElementAtOrDefault(nodeItteration);
            }

            // The parent is expanded so the selected employee is visible; every match has Level
            // above 0, so it has a parent.
            treeViewEmployees.SelectedNode.Parent.Expand();
        }

        /// <summary>
        /// Organization nodes, placeholder nodes without an Employee tag, and an empty selection
        /// disable both actions. For an employee, remove is enabled and CanBlock is true only when
        /// the employee is not blocked yet.
        /// </summary>
        private void treeViewEmployees_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode currentSelected = treeViewEmployees.SelectedNode;
            if (currentSelected == null || currentSelected.Level == 0 || !(currentSelected.Tag is Employee))
            {
                CanBlock = null;
                CanRemove = null;
            }
            else
            {
                CanRemove = currentSelected.Tag is Employee;
                CanBlock = currentSelected.Tag is Employee && !(currentSelected.Tag as Employee).Permissions.AuthorizationPermission.IsBlocked;
            }
        }

        private void toolStripTextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SearchHighLights();
            }
        }

        /// <summary>
        /// Sends a patch that changes only the authorization permission for that user in that box.
        /// A comment is attached only when blocking and cleared to null when unblocking. The
        /// Employee the API returns is what callers use to redraw the node.
        /// </summary>
        private Employee BlockActionPerson(string boxId, string userId, bool isblocked)
        {
            DiadocUserCommand diadocUserCommand = new DiadocUserCommand();
            EmployeeToUpdate employeeToBlock = new EmployeeToUpdate
            {
                Permissions = new EmployeePermissionsPatch
                {
                    AuthorizationPermission = new AuthorizationPermissionPatch
                    {
                        IsBlocked = isblocked,
                        Comment = isblocked ? "Баланс-2: Архив ЭДО" : null
                    }
                }
            };
            return diadocUserCommand.UpdateEmployee(boxId, userId, employeeToBlock);
        }

        /// <summary>
        /// Shared by the block-current and unblock-current menu items; the item's name containing
        /// "Unblock" decides the direction.
        /// </summary>
        private void toolStripMenuItemBlock_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem)) return;
            TreeNode selected = treeViewEmployees.SelectedNode;
            if (selected == null || selected?.Level == 0) return;
            bool isUnblock = (sender as ToolStripMenuItem).Name.Contains("Unblock");
            if (MessageBox.Show((isUnblock ? "Разблокировать" : "Заблокировать") + " сотрудника в организации " + selected.Parent.Text + "?", "Блокирование сотрудника", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Employee selectedEmpl = (Employee)selected.Tag;
                string selectedEmplUserId = selectedEmpl.User.UserId;
                string selectedOrgBox = ((OrgNodeItem)selected.Parent.Tag).BoxId;
                try
                {
                    Employee updatedEmpl = BlockActionPerson(selectedOrgBox, selectedEmplUserId, !isUnblock);
                    UpdateEmployeeNode(selected, updatedEmpl);
                    // After unblocking, the employee can be blocked again, so CanBlock becomes
                    // true, and after blocking it becomes false.
                    CanBlock = isUnblock;
                    WriteLogRecord("Cотрудник " + GetEmployeeInfo(selectedEmpl) + " в организации " + selected.Parent.Text + " " + (isUnblock ? "разблокирован" : "заблокирован") + " .");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Redraws a node from the Employee returned by the API. Unlike CreateEmployeeTreeNode, the
        /// text has no department and no "no e-mail" substitute, and the icon is only 0 or 1, with
        /// no administrator icon.
        /// </summary>
        private static void UpdateEmployeeNode(TreeNode selected, Employee empl)
        {
            selected.Tag = empl;
            selected.Text = "(" + empl.User.Login + ") " + empl.User.FullName?.LastName + " " + empl.User.FullName?.FirstName + " " + empl.User.FullName?.MiddleName + ": " + empl.Position + (empl.Permissions.AuthorizationPermission.IsBlocked ? "; ЗАБЛОКИРОВАН" : "");
            selected.ImageIndex = empl.Permissions.AuthorizationPermission.IsBlocked ? 1 : 0;
            selected.SelectedImageIndex = empl.Permissions.AuthorizationPermission.IsBlocked ? 1 : 0;
        }

        /// <summary>
        /// Shared by the block-all and unblock-all menu items, with the same name-based choice of
        /// direction as the single-organization handler.
        /// </summary>
        private void toolStripMenuItemBlockAll_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem)) return;
            TreeNode selected = treeViewEmployees.SelectedNode;
            if (selected == null || selected?.Level == 0) return;
            bool isUnblock = (sender as ToolStripMenuItem).Name.Contains("Unblock");
            if (MessageBox.Show((isUnblock ? "Разблокировать" : "Заблокировать") + " сотрудника во всех организациях " + selected.Parent.Text + "?", "Блокирование сотрудника", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Employee selectedEmpl = (Employee)selected.Tag;
                string selectedEmplUserId = selectedEmpl.User.UserId;
                try
                {
                    // The same user is updated in every organization in turn. An organization that
                    // fails, or has no box, is logged and skipped.
                    foreach (var org in MyOrganizations.Organizations)
                    {
                        try
                        {
                            string selectedOrgBox = org.Boxes.First().BoxId;
                            Employee updatedEmpl = BlockActionPerson(selectedOrgBox, selectedEmplUserId, !isUnblock);
                            // Only the selected node's own organization updates that node.
                            if (org.OrgId == ((OrgNodeItem)selected.Parent.Tag).OrgId)
                                UpdateEmployeeNode(selected, updatedEmpl);
                        }
                        catch (Exception orgEx)
                        {
                            _logger.Error(orgEx.Message);
                        }
                    }
                    // The count in the log message is the size of MyOrganizations, whatever the
                    // result in each organization.
                    CanBlock = isUnblock;
                    WriteLogRecord(string.Format("Cотрудник {0} {1} в нескольких организациях: {2}.", GetEmployeeInfo(selectedEmpl), isUnblock ? "разблокирован" : "заблокирован", MyOrganizations.Organizations.Count()));
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the criteria dialog filled with the current criteria. OK stores the new criteria
        /// and toggles the view through TryToSetFilter. Cancel clears the highlights and hides the
        /// navigation buttons and the counter, but keeps the criteria and the tree as they are.
        /// </summary>
        private void toolStripDropDownButtonSearchNew_Click(object sender, EventArgs e)
        {
            SearchOn = !SearchOn;
            DiadocUserManager.DiadocUserFind diadocUserFind = new DiadocUserManager.DiadocUserFind(FinderParams ?? new FinderParam());
            if (diadocUserFind.ShowDialog() == DialogResult.OK)
            {
                FinderParams = diadocUserFind.Finder;
                TryToSetFilter();
            }
            else
            {
                toolStripButtonDown.Visible = toolStripButtonUp.Visible = false;
                treeViewEmployees.Nodes.Descendants().ToList().ForEach(fe => fe.BackColor = Color.Transparent);
                treeViewEmployees.Refresh();
                labelFilterOn.Visible = false;
            }
        }

        /// <summary>
        /// Minimal view shows the image stored for the hidden toolStripFakeButton1 and the tooltip
        /// for found employees only; otherwise the button's own image and the all-employees
        /// tooltip.
        /// </summary>
        private void ChangeView(bool isMinimal)
        {
            toolStripButtonView.Image = isMinimal ? (Image)resources.GetObject("toolStripFakeButton1.Image") : (Image)resources.GetObject("toolStripButtonView.Image");
            toolStripButtonView.ToolTipText = isMinimal ? "Отображение только найденных сотрудников" : "Отображение всех сотрудников в доступных организациях";
        }

        private void toolStripButtonView_Click(object sender, EventArgs e)
        {
            // Each click flips between the pruned view and the full view.
            TryToSetFilter();
        }

        /// <summary>
        /// Flips IsMinimalView and acts on its new value. True prunes the tree that is showing now;
        /// false reloads the full tree from the API and highlights the matches there. So successive
        /// calls alternate, and the first OK from the criteria dialog prunes.
        /// </summary>
        private void TryToSetFilter()
        {
            IsMinimalView = !IsMinimalView;
            if (IsMinimalView)
            {
                MinimalisticView();
            }
            else
            {
                InitTree();
                NewSearchHighLights();
            }

        }

        /// <summary>
        /// Any click selects the clicked node first, because the menu actions read SelectedNode. A
        /// right click on an employee-level node builds a new menu each time, offering block or
        /// unblock to match the employee's current state, plus remove.
        /// </summary>
        private void treeViewEmployees_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewEmployees.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right && e.Node.Level > 0)
            {
                ContextMenuStrip context = new ContextMenuStrip();
                Employee selectedEmpl = (Employee)e.Node.Tag;
                // Placeholder nodes have no tag, so the cast gives null and no menu appears.
                if (selectedEmpl == null)
                    return;

                ToolStripMenuItem blockNode = new ToolStripMenuItem("Блокировать сотрудника");
                blockNode.Click += blockNode_Click;
                ToolStripMenuItem unblockNode = new ToolStripMenuItem("Разблокировать сотрудника");
                unblockNode.Click += unblockNode_Click;
                ToolStripMenuItem removeNode = new ToolStripMenuItem("Удалить сотрудника из организации");
                removeNode.Click += removeNode_Click;
                context.Items.AddRange(
                    new ToolStripItem[] { selectedEmpl.Permissions.AuthorizationPermission.IsBlocked ? unblockNode : blockNode, new ToolStripSeparator(), removeNode }
                );

                Point contextPoint = treeViewEmployees.PointToClient(Cursor.Position);
                context.Show(treeViewEmployees, contextPoint);
            }
        }

        private void removeNode_Click(object sender, EventArgs e)
        {
            RemoveEmployee();
        }

        private void unblockNode_Click(object sender, EventArgs e)
        {
            BlockingNode_Click(true);
        }

        private void blockNode_Click(object sender, EventArgs e)
        {
            BlockingNode_Click(false);
        }

        /// <summary>
        /// Blocks or unblocks the selected employee in its parent organization only, after a
        /// confirmation whose default is No; the node is redrawn from the API's reply and CanBlock
        /// is updated.
        /// </summary>
        private void BlockingNode_Click(bool unblock)
        {
            TreeNode selected = treeViewEmployees.SelectedNode;
            if (selected == null || selected?.Level == 0) return;
            Employee selectedEmpl = (Employee)selected.Tag;
            if (MessageBox.Show((unblock ? "Разблокировать" : "Заблокировать") + " сотрудника в организации " + selected.Parent.Text + "?", "Блокирование сотрудника", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                string selectedEmplUserId = selectedEmpl.User.UserId;
                string selectedOrgBox = ((OrgNodeItem)selected.Parent.Tag).BoxId;
                try
                {
                    Employee updatedEmpl = BlockActionPerson(selectedOrgBox, selectedEmplUserId, !unblock);
                    UpdateEmployeeNode(selected, updatedEmpl);
                    CanBlock = unblock;
                    WriteLogRecord("Cотрудник " + GetEmployeeInfo(selectedEmpl) + " в организации " + selected.Parent.Text + " " + (unblock ? "разблокирован" : "заблокирован") + " .");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// When the current node is one of the matches, moves to the next match and stops at the
        /// last one without wrapping. Otherwise it jumps to the nearest match after the current
        /// node through GetNodeForSelected.
        /// </summary>
        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            if (NodesInSearch.Any(a => a == treeViewEmployees.SelectedNode))
            {
                if (InSearchIdx < NodesInSearch.Count() - 1)
                {
                    treeViewEmployees.SelectedNode = NodesInSearch.ElementAtOrDefault(++InSearchIdx);
                }
            }
            else
            {
                treeViewEmployees.SelectedNode = GetNodeForSelected(treeViewEmployees.SelectedNode, false);
            }
        }

        /// <summary>
        /// The same as the down button but moving backwards, stopping at the first match.
        /// </summary>
        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            if (NodesInSearch.Any(a => a == treeViewEmployees.SelectedNode))
            {
                if (InSearchIdx > 0)
                {
                    treeViewEmployees.SelectedNode = NodesInSearch.ElementAtOrDefault(--InSearchIdx);
                }
            }
            else
            {
                treeViewEmployees.SelectedNode = GetNodeForSelected(treeViewEmployees.SelectedNode, true);
            }
        }

        /// <summary>
        /// Finds a match near a node that is not itself a match. total holds the employee-level
        /// nodes in tree order, and wide holds each match's index in total, or -1 if it is not
        /// there. Searching up takes the last index at or before the current one, and searching
        /// down the first at or after it. A result of 0 counts as none and falls back to the
        /// smallest or largest index. For example, with matches at 2, 5 and 9 and the current node
        /// at 6, up gives 5 and down gives 9. Any exception returns the current node unchanged.
        /// </summary>
        private TreeNode GetNodeForSelected(TreeNode currentSelectedNode, bool up)
        {
            try
            {
                var total = treeViewEmployees.Nodes.Descendants().Where(w => w.Level == 1).ToList();
                int idxCurrent = total.IndexOf(currentSelectedNode);
                var wide = NodesInSearch.Aggregate(new List<int>(), (o, a) =>
                {
                    o.Add(total.IndexOf(a));
                    return o;
                });
                int index = 0;
                if (up)
                {
                    int res = wide.LastOrDefault(m => m <= idxCurrent);
                    index = res != 0 ? res : wide.Min();
                }
                else
                {
                    int res = wide.FirstOrDefault(m => m >= idxCurrent);
                    index = res != 0 ? res : wide.Max();
                }
                var resNode = total[index];
                InSearchIdx = NodesInSearch.IndexOf(resNode);
                return resNode;
            }
            catch (Exception)
            {
                return currentSelectedNode;
            }
        }

        /// <summary>
        /// A null record is sent as an empty string, and nothing happens when no handler is
        /// attached.
        /// </summary>
        private void WriteLogRecord(string record)
        {
            LogRecord?.Invoke(this, new RecordItemEventArgs
            {
                Record = record ?? ""
            });
        }

        private void ToolStripMenuItemClearSearch_Click(object sender, EventArgs e)
        {

        }

        private void toolStripDropDownButtonSearchNew_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            MessageBox.Show("Привет!");
        }

        /// <summary>
        /// Logs the attempt, then closes the form when no connection could be made, or builds the
        /// tree when one exists.
        /// </summary>
        private void DiadocUser_Load(object sender, EventArgs e)
        {
            WriteLogRecord("Попытка подключения к Диадок.");
            if (!InitDiadocApi(LocalUserLogin, DiadocApiKey))
            {
                Close();
            }
            else
            {
                InitTree();
            }
        }

        /// <summary>
        /// Returns "Last First Middle (login)" for log messages.
        /// </summary>
        private string GetEmployeeInfo(Employee employee)
        {
            UserV2 user = employee.User;
            return user.FullName.LastName + " " + user.FullName.FirstName + " " + user.FullName.MiddleName + " (" + user.Login + ")";
        }
    }
}
