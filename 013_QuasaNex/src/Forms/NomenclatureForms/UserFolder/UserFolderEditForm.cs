/*
 * Edits one folder row in a modal dialog. The name and description boxes are bound to the row, and
 * the user directory is split into users who have access and everyone else. Two checkbox trees
 * show those lists, and the arrow buttons move checked users between them. On OK, or on Enter,
 * DoOkSpecial runs when group creation is checked and generates quarter or month subfolders under
 * the row; otherwise DoOk sets the owner, stores the access list in AdditionalTerms and inserts or
 * updates the row. DialogResult becomes OK only when the chosen path finishes without returning
 * early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using NLog;
using RalleRo.Data.Factories.FactObjFolder;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.ObjectFolders;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.User.Enums;

namespace QuasaNex.Forms.NomenclatureForms.UserFolder
{
    public partial class UserFolderEditForm : Form
    {
        /// <summary>
        /// Per-class NLog logger, used by both save paths to record exceptions before showing them.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Row being edited, which the form also mutates. Bindings write Name and Description into
        /// it, and DoOk sets UserId, AdditionalTerms and, for a new row, Id.
        /// </summary>
        public ObjectFolderRow _edit;

        /// <summary>
        /// Users listed in treeViewDomesticUsers, who are the ones written to HasAccessUserID on
        /// save.
        /// </summary>
        private List<UserInfo> _domesticUsers;
        /// <summary>
        /// Users not in the access list; the owner is kept out of both lists.
        /// </summary>
        private List<UserInfo> _wildUsers;
        /// <summary>
        /// Deferred query: GetUserInfoList is called once, but the Where filter reruns each time
        /// _users is enumerated, which happens three times in InitData.
        /// </summary>
        IEnumerable<UserInfo> _users;
        /// <summary>
        /// Null when the row has no UserId or no listed user matches it.
        /// </summary>
        private UserInfo _owner;
        public UserFolderEditForm(ObjectFolderRow edit)
        {
            InitializeComponent();
            // With KeyPreview the form's KeyDown sees Enter and Escape before the focused control,
            // including the multiline description box.
            KeyPreview = true;
            _edit = edit;
            // Runs before Load, so the bindings and user lists exist when Load sets the title and
            // focus.
            InitData();
        }

        private void InitData()
        {
            // OnPropertyChanged pushes every keystroke into _edit.Name, so ValidateEdit reads the
            // live value and any programmatic Text change also reaches the row.
            tbFolderName.DataBindings.Add("Text", _edit, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
            tbDescription.DataBindings.Add("Text", _edit, "Description", false, DataSourceUpdateMode.OnPropertyChanged);

            // Generated subfolders take _edit.Id as ParentId, so grouping stays disabled until the
            // row has been saved and has a non-zero Id.
            groupBoxGroups.Enabled = _edit.Id != 0;
            if (_edit.UserId.HasValue)
            {
                checkBoxUserCommon.Checked = true;
            }

            // A null AdditionalTerms is passed as empty text, and a null deserialization result
            // falls back to a fresh AdditionalTerms, so the filters below always have an object to
            // test.
            var addTerm = JsonConvert.DeserializeObject<AdditionalTerms>(_edit.AdditionalTerms ?? string.Empty) ?? new AdditionalTerms();

            _users = new UserFactory().GetUserInfoList().Where(w => w.Type != UserType.Ext);
            _owner = _users.FirstOrDefault(f => f.UserId == _edit.UserId);
            // Example: owner 3, HasAccessUserID [5, 7], users 3, 5, 7, 9 give domestic [5, 7] and
            // wild [9]; user 3 lands in neither.
            _domesticUsers = _users.Where(w =>
                w.UserId != _edit.UserId && (addTerm?.HasAccessUserID?.Any(a => a == w.UserId) ?? false)).ToList();
            _wildUsers = _users.Where(w =>
                w.UserId != _edit.UserId && !(addTerm?.HasAccessUserID?.Any(a => a == w.UserId) ?? false)).ToList();
            BuildTrees();

            // Appends to the designer caption; when _owner is null both operands are null and
            // nothing is appended.
            labelOwner.Text += _owner?.Fio ?? _owner?.UserName;

            // Only the owner may change the access list. If _owner is null the left side is null,
            // never equal to the current id, so both buttons stay disabled.
            buttonAppend.Enabled = buttonRemove.Enabled = _owner?.UserId == SecContext.Obj.CurrentUser.UserId;

        }

        /// <summary>
        /// Recreates every node from the two lists, so check marks are cleared after each rebuild.
        /// Each Tag holds the UserId, which the save and move handlers cast back to int.
        /// </summary>
        private void BuildTrees()
        {
            treeViewDomesticUsers.Nodes.Clear();
            _domesticUsers.ForEach(f => treeViewDomesticUsers.Nodes.Add(new TreeNode(f.DisplayAttribute ?? f.UserName)
                { Tag = f.UserId }));
            treeViewWildUsers.Nodes.Clear();
            _wildUsers.ForEach(f =>
                treeViewWildUsers.Nodes.Add(new TreeNode(f.DisplayAttribute ?? f.UserName) { Tag = f.UserId }));

        }

        private void EditOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void UserFolderEditForm_Load(object sender, EventArgs e)
        {
            // Id 0 marks a row not yet stored, matching the insert/update choice in DoOk.
            Text = _edit.Id == 0 ? "Добавление папки" : "Редактирование папки";
            tbFolderName.Focus();
            BindUi();
        }

        private void BindUi()
        {
        }

        /// <summary> Проверка введенных данных </summary>
        private bool ValidateEdit()
        {
            var caption = "Проверка данных папки";
            // Rejects null, empty and whitespace-only names; no other field is checked.
            if (string.IsNullOrWhiteSpace(_edit.Name))
            {
                MessageBox.Show("Необходимо указать наименование папки.", caption, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                tbFolderName.Focus();
                return false;
            }

            return true;
        }

        /// <summary> Отвязка полей формы </summary>
        private void UnbindUi(bool cancel)
        {
        }

        /// <summary> Проверка заполнения полей и сохранение папки </summary>
        private void DoOk()
        {
            var caption = "Ошибка при сохранении папки.";
            // Moves focus to the button before validation; on failure ValidateEdit returns focus
            // to the name box.
            btnOk.Focus();
            if (ValidateEdit())
            {
                UnbindUi(false);
                try
                {
                    // Unchecked clears ownership. Checked with no owner makes the current user the
                    // owner, and checked with an owner keeps that owner.
                    if (!checkBoxUserCommon.Checked)
                        _edit.UserId = null;
                    else
                        if (_edit.UserId == null)
                            _edit.UserId = SecContext.Obj.CurrentUser.UserId;

                    // Ids come from the Tags of the domestic tree's nodes, which BuildTrees keeps
                    // in step with _domesticUsers. The list is written even when the access
                    // checkbox is unchecked.
                    var addTermis = new AdditionalTerms() { HasAccessUserID = treeViewDomesticUsers.Nodes.Descendants().Select(s => (int)s.Tag).ToArray() };
                    _edit.AdditionalTerms = JsonConvert.SerializeObject(addTermis);
                    var factory = new ObjectFolderFactory();
                    if (_edit.Id == 0)
                    {
                        // For a new row, the id returned by SetObjectFolder is stored back, so a
                        // later save of the same object updates instead of inserting.
                        _edit.Id = factory.SetObjectFolder(_edit);
                    }
                    else
                        factory.UpdateObjectFolder(_edit);
                }
                catch (Exception eee)
                {
                    // Returning here skips DialogResult, so the dialog stays open with the user's
                    // input; the finally block still runs.
                    _logger.Error(eee, caption);
                    MessageBox.Show(caption + "\n" + eee.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    BindUi();
                }

                // Reached only after a successful save.
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary> Создаем группу папок </summary>
        private void DoOkSpecial()
        {
            // Group mode neither validates nor saves the edited row itself; it only inserts new
            // child rows under _edit.Id.
            try
            {
                var factory = new ObjectFolderFactory();

                if (radioButtonQuarter.Checked)
                {
                    // A matching special folder for this ObjectId cancels the whole action before
                    // anything is created.
                    if (factory.ExistsSpecialFolder(_edit.ObjectId, SpecialProps.Quarter))
                    {
                        MessageBox.Show("Для данного раздела номенклатуры уже созданы папки для кварталов.", "Отмена действия", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Creates "1-й квартал 2024" through "4-й квартал 2024" for Year 2024. The
                    // rows are placed inside the edited folder.
                    for (int i = 0; i < 4; i++)
                    {
                        ObjectFolderRow ofr = new ObjectFolderRow()
                        {

                            Name = $"{i + 1}-й квартал {_edit.Year}",
                            ParentId = _edit.Id,
                            ObjectId = _edit.ObjectId,
                            UserId = checkBoxUserCommon.Checked ? _edit.UserId : null,
                            Special = SpecialProps.Quarter,
                            ObjectScope = _edit.ObjectScope
                        };
                        var pId = factory.SetObjectFolder(ofr);
                    }
                }

                else if (radioButtonMonth.Checked)
                {
                    if (factory.ExistsSpecialFolder(_edit.ObjectId, SpecialProps.Month))
                    {
                        MessageBox.Show("Для данного раздела номенклатуры уже созданы папки для месяцев.", "Отмена действия", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Month i + 1 of _edit.Year, formatted with the ru-RU month name and
                    // four-digit year. A Year outside DateTime's range throws and is caught below.
                    for (int i = 0; i < 12; i++)
                    {
                        ObjectFolderRow ofr = new ObjectFolderRow()
                        {

                            Name = new DateTime(_edit.Year, i + 1, 1).ToString("MMMM yyyy", new System.Globalization.CultureInfo("ru-RU")),
                            ParentId = _edit.Id,
                            ObjectId = _edit.ObjectId,
                            UserId = checkBoxUserCommon.Checked ? _edit.UserId : null,
                            Special = SpecialProps.Month,
                            ObjectScope = _edit.ObjectScope
                        };
                        var pId = factory.SetObjectFolder(ofr);
                    }
                }

                else if (radioButtonMix.Checked)
                {
                    // Both flags are passed together in one call; the result of that combined
                    // check decides whether the mixed set is created.
                    if (factory.ExistsSpecialFolder(_edit.ObjectId, SpecialProps.Quarter | SpecialProps.Month))
                    {
                        MessageBox.Show("Для данного раздела номенклатуры уже созданы папки по периодам.", "Отмена действия", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Creates 16 rows: each quarter folder first, then its three months under it.
                    // Example: quarter 1 covers j = 3, 4, 5, which are months 4 to 6.
                    for (int quarter = 0; quarter < 4; quarter++)
                    {
                        ObjectFolderRow quarterPeriod = new ObjectFolderRow()
                        {

                            Name = $"{quarter + 1}-й квартал {_edit.Year}",
                            ParentId = _edit.Id,
                            ObjectId = _edit.ObjectId,
                            UserId = checkBoxUserCommon.Checked ? _edit.UserId : null,
                            Special = SpecialProps.Quarter,
                            ObjectScope = _edit.ObjectScope
                        };
                        // The returned id becomes ParentId for that quarter's months, so this
                        // insert must precede the inner loop.
                        var pId = factory.SetObjectFolder(quarterPeriod);
                        for (int j = quarter * 3; j < quarter * 3 + 3; j++)
                        {
                            ObjectFolderRow ofr = new ObjectFolderRow()
                            {
                                Name = new DateTime(_edit.Year, j + 1, 1).ToString("MMMM yyyy", new System.Globalization.CultureInfo("ru-RU")),
                                ObjectId = _edit.ObjectId,
                                UserId = checkBoxUserCommon.Checked ? _edit.UserId : null,
                                ParentId = pId,
                                Special = SpecialProps.Month,
                                ObjectScope = _edit.ObjectScope
                            };
                            factory.SetObjectFolder(ofr);
                        }
                    }
                }
            }
            catch (Exception eee)
            {
                // A failure midway leaves the already-created folders in place, because each
                // SetObjectFolder call stands alone. The dialog stays open, as after a failed save.
                _logger.Error(eee);
                MessageBox.Show("\n" + eee.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                BindUi();
            }

            DialogResult = DialogResult.OK;
        }
        /// <summary> Кнопка Ок </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The group checkbox decides the path; DoOk runs only when it is unchecked.
            if (checkBoxGroupEnable.Checked)
            {
                DoOkSpecial();
                return;
            }
            DoOk();
        }

        /// <summary> Кнопка Отмена </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary> Закрытие формы </summary>
        private void TagDocumentRefEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            UnbindUi(true);
        }

        /// <summary> Обработка горячих клавиш </summary>
        private void TagDocumentRefEditForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Enter takes the same branch as btnOk_Click, including group mode.
                    // With AcceptButton also set, a save can run twice.
                    btnOk_Click(btnOk, EventArgs.Empty);
                    break;
                case Keys.Escape:
                    // Setting DialogResult on a modal form closes it, the same as the Cancel
                    // button.
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        /// <summary> Включение группы </summary>
        private void checkBoxGroupEnable_CheckedChanged(object sender, EventArgs e)
        {
            var cl = sender as CheckBox;
            if (cl == null) return;
            // Because tbFolderName is bound with OnPropertyChanged, the placeholder text is also
            // written into _edit.Name. Unchecking then leaves the name empty, so DoOk will require
            // a new name.
            tbDescription.Enabled = !cl.Checked;
            tbFolderName.Enabled = !cl.Checked;
            tbFolderName.Text = cl.Checked ? "Название папок будет задано по шаблону" : string.Empty;
            // Greys the placeholder while checked and restores normal text colour after.
            tbFolderName.ForeColor = cl.Checked ? System.Drawing.SystemColors.InactiveBorder : System.Drawing.SystemColors.WindowText;
        }


        private void checkBoxUserCommon_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                if (!tabControlFolder.TabPages.Contains(tabPageUsers))
                {
                    // Guarded so that checking again after the tab is already present does not add
                    // it twice.
                    tabControlFolder.TabPages.Add(tabPageUsers);
                }
            }
            else
            {
                // Answering Yes hides the user tab; the stored access list is cleared only through
                // DoOk setting UserId to null.
                if (MessageBox.Show("Снятие отметки с этого флага отменит доступ к папке только для пользователей из списка. Продолжить?", "Доступ к папке", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (tabControlFolder.TabPages.Contains(tabPageUsers))
                    {
                        tabControlFolder.TabPages.Remove(tabPageUsers);
                    }
                }
                else
                {
                    // The handler is detached while the box is re-checked so the change does not
                    // run this method again.
                    checkBoxUserCommon.CheckedChanged -= checkBoxUserCommon_CheckedChanged;
                    checkBoxUserCommon.Checked = true;
                    checkBoxUserCommon.CheckedChanged += checkBoxUserCommon_CheckedChanged;
                }
            }
        }

        private void buttonAppend_Click(object sender, EventArgs e)
        {
            // Reads the ids of checked nodes in the other-users tree. Example: wild [9, 11] with
            // 11 checked leaves wild [9] and appends 11 to the domestic list.
            var checkedUserIds = treeViewWildUsers.Nodes.Descendants().Where(w => w.Checked).Select(s => (int)s.Tag).ToArray();
            var selectedUsers = _wildUsers.Where(w => checkedUserIds.Any(a => a == w.UserId)).ToList();
            _wildUsers.RemoveAll(r => checkedUserIds.Any(a => a == r.UserId));
            _domesticUsers.AddRange(selectedUsers);
            BuildTrees();
        }

        /// <summary>
        /// Mirror of buttonAppend_Click: checked users in the access tree go back to the other
        /// list, and both trees are rebuilt.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            var checkedUserIds = treeViewDomesticUsers.Nodes.Descendants().Where(w => w.Checked).Select(s => (int)s.Tag).ToArray();
            var selectedUsers = _domesticUsers.Where(w => checkedUserIds.Any(a => a == w.UserId)).ToList();
            _domesticUsers.RemoveAll(r => checkedUserIds.Any(a => a == r.UserId));
            _wildUsers.AddRange(selectedUsers);
            BuildTrees();
        }
    }
}
