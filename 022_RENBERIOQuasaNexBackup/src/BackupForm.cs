/*
 * Main window that works on one SQL Server connection at a time. DoConnect puts the ConnectInfo
 * chosen in ConnectForm into the Tag of the only node in treConn. The backup, restore and
 * user-mapping handlers read that Tag and pass it, or its connection string, to DbHelper. Errors
 * from DbHelper come back to the user as message boxes. The four tab pages are removed at startup
 * and are inserted again only on request, from the main menu or from the tree's context menu, and
 * each page has a button that removes it. The action buttons cast treConn.SelectedNode.Tag, so
 * they rely on a successful connect having selected a node.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.Backup
{
    public partial class BackupForm : Form
    {
        public BackupForm()
        {
            InitializeComponent();

            // The tab control starts with no pages, and each Do* method inserts its page at index
            // 0 when asked. Removing the pages here means the designer's page order has no effect
            // at run time.
            tabControl.TabPages.Remove(tpConnectionInfo);
            tabControl.TabPages.Remove(tpBackup);
            tabControl.TabPages.Remove(tpRestore);
            tabControl.TabPages.Remove(tpMap);

            // The version comes from the executing assembly's name, so the label shows whatever
            // version the build stamps on it.
            slbVersion.Text = string.Format("Версия: {0}", Assembly.GetExecutingAssembly().GetName().Version);

            // The status text only gets content in DoConnect, so it stays hidden until a
            // connection dialog returns OK.
            tslbConnectionInfo.Visible = false;
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsbConnect_Click(object sender, EventArgs e)
        {
            DoConnect();            
        }

        private void DoConnect()
        {
            // The label is hidden before the dialog opens and is made visible again only on OK.
            // After a cancelled dialog the previous tree node stays, but its status text is no
            // longer shown.
            tslbConnectionInfo.Visible = false;

            ConnectForm form = new ConnectForm();
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Clearing first keeps the tree at no more than one node, and that node is the
                // connection every action handler uses.
                treConn.Nodes.Clear();
                treConn.Nodes.Add(new TreeNode { Text = form.ConnectObj.Name, Tag = form.ConnectObj });

                if (treConn.Nodes != null && treConn.Nodes.Count > 0)
                {
                    // Selecting the node gives the handlers a non-null SelectedNode to read.
                    // Enabling the three menu items here is what unlocks them after their
                    // designer-disabled start.
                    treConn.SelectedNode = treConn.Nodes[0];
                    miBackup.Enabled = true;
                    miRestore.Enabled = true;
                    miMap.Enabled = true;

                    // The stored connection string is parsed only to show its data source, user ID
                    // and initial catalog in the status bar. The password is not shown.
                    SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder();
                    cs.ConnectionString = form.ConnectObj.ConnectionString;

                    tslbConnectionInfo.Text = "Текущее соединение: SQL Server \"" + cs.DataSource + "\", логин \"" + cs.UserID + "\", база данных \"" + cs.InitialCatalog + "\"";
                    tslbConnectionInfo.Visible = true;
                }
            }
        }

        private void btnChoosCustomBackupDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog()
            {
                Description = "Выберите папку, в которой будет создана резервная копия БД"
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbCustomBackupDir.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// A null dir asks DbHelper.DoBackup for the server's default backup folder. A custom
        /// folder is used only when its radio button is checked and the text is not blank.
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                DbHelper helper = new DbHelper();
                
                string dir = null;
                if(rgbCustomDir.Checked)
                {
                    if(string.IsNullOrWhiteSpace(tbCustomBackupDir.Text))
                    {
                        MessageBox.Show("Не указана папка для резервной копии.", "Резервное копирование",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returning inside the outer try still runs the finally block, so the wait
                        // cursor set above is reset on this path too.
                        return;
                    }

                    dir = tbCustomBackupDir.Text;
                }

                ConnectInfo obj = (ConnectInfo)treConn.SelectedNode.Tag;
                
                try
                {
                    helper.DoBackup(obj, dir);
                    MessageBox.Show("Резервная копия успешно создана.", "Резервное копирование",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch(Exception ex)
                {
                    // When dir is null, the concatenation prints an empty folder name. The
                    // exception is caught here, so only its message reaches the user.
                    MessageBox.Show("Ошибка при создании резервной копии:\n" +
                                    "База данных: " + obj.Name + "\n" +
                                    "Папка: " + dir + "\n" +
                                    "Ошибка: " + ex.Message + ".",
                                    "Резервное копирование", 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void treConn_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // Both inputs are checked before the wait cursor is set. An early return therefore
                // leaves the cursor unchanged, and the finally block resets it anyway.
                if (string.IsNullOrWhiteSpace(tbBackupFilePath.Text) || string.IsNullOrWhiteSpace(tbDbNameFromBackup.Text))
                {
                    MessageBox.Show("Не выбран файл резервной копии или не указана база данных.", "Восстановление из резервной копии",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (rbCustomRestoreDir.Checked && string.IsNullOrWhiteSpace(tbCustomRestoreDir.Text))
                {
                    MessageBox.Show("Не указана папка, в которой бует расположен а база данных после восстановления.", "Восстановление из резервной копии",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;

                DbHelper helper = new DbHelper();

                // As with backup, a null dir stands for the server's default data location. The
                // text box is read only when its radio button is checked, and the check above has
                // already rejected a blank value.
                string dir = null;
                if (rbCustomRestoreDir.Checked)
                {
                    dir = tbCustomRestoreDir.Text;
                }

                ConnectInfo obj = (ConnectInfo)treConn.SelectedNode.Tag;

                try
                {
                    // The database name is taken from the text box as the user left it. It may
                    // differ from the name that was read from the backup file.
                    helper.DoRestore(obj, tbBackupFilePath.Text, dir, tbDbNameFromBackup.Text);
                    MessageBox.Show("База данных успешно восстановлена.", "Восстановление из резервной копии",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Ошибка при восстановлении из резервной копии:\n" +
                                    "База данных: " + obj.Name + "\n" +
                                    "Папка: " + dir + "\n" +
                                    "Ошибка: " + ex.Message + ".",
                                    "Восстановление из резервной копии",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnChooseBackupFilePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Setting FileName to a wildcard pattern makes the dialog open showing only .bak
            // files.
            dialog.FileName = "*.bak";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbBackupFilePath.Text = dialog.FileName;

                ConnectInfo obj = (ConnectInfo)treConn.SelectedNode.Tag;
                // The name read from the chosen backup fills both the restore database box and the
                // mapping database box. The mapping page therefore already points at the restored
                // database. If reading fails, both boxes are set to an empty string.
                tbMapDbName.Text = tbDbNameFromBackup.Text = GetBackupDbName(obj.ConnectionString, tbBackupFilePath.Text);
            }
        }

        /// <summary>
        /// Wraps DbHelper.GetBackupDbName so that callers never see an exception. Any failure is
        /// shown in a message box and turned into string.Empty.
        /// </summary>
        public string GetBackupDbName(string connString, string backupPath)
        {
            DbHelper helper = new DbHelper();
            try
            {
                return helper.GetBackupDbName(connString, backupPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при извлечении имени БД из резервной копии.\n" +
                                "Ошибка: " + ex.Message + ".",
                                "Восстановление из резервной копии",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                return string.Empty;
            }
        }

        private void btnMapExec_Click(object sender, EventArgs e)
        {
            ConnectInfo obj = (ConnectInfo)treConn.SelectedNode.Tag;

            DbHelper helper = new DbHelper();
            try
            {
                try
                {
                    // Cursor.Current is restored by the inner finally block. This happens before
                    // the outer catch shows an error, so the message box appears with the normal
                    // cursor.
                    Cursor.Current = Cursors.WaitCursor;

                    // The database and user names are passed as typed, with no blank check. Any
                    // rejection comes from DbHelper.MapLogin and is reported by the catch below.
                    helper.MapLogin(obj.ConnectionString, tbMapDbName.Text, tbMapUserName.Text);

                    MessageBox.Show("Сопоставление пользователя выполнено.", "Сопоставление пользователя",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при Сопоставлении пользователя.\n" +
                                "Ошибка: " + ex.Message + ".",
                                "Сопоставление пользователя",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gbMap_Enter(object sender, EventArgs e)
        {
        }

        private void miConnectionInfo_Click(object sender, EventArgs e)
        {
            DoConnectionInfo();
        }

        private void DoConnectionInfo()
        {
            try
            {
                // Connection settings are read from a subkey of HKEY_LOCAL_MACHINE. If the key is
                // absent, the text boxes keep their earlier contents.
                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Wellaren Inform\\B2QuasaNex\\DB");
                if (key != null)
                {
                    // A missing value makes ToString throw. The empty catch below swallows that,
                    // so the fields set before it stay filled and the tab still opens.
                    tbServerName.Text = key.GetValue("DbSQLServerName").ToString();
                    tbUser.Text = key.GetValue("DbUserName").ToString();
                    tbPassword.Text = key.GetValue("DbUserPassword").ToString();
                    tbDbName.Text = key.GetValue("DbName").ToString();

                    key.Close();
                }
            }
            catch
            {
            }

            // Inserting only when the page is absent keeps the same page from being added twice.
            // Selecting it by IndexOf works both for a page just inserted at 0 and for one already
            // open at another position.
            if (!tabControl.TabPages.Contains(tpConnectionInfo))
            {
                tabControl.TabPages.Insert(0, tpConnectionInfo);
            }

            tabControl.SelectedIndex = tabControl.TabPages.IndexOf(tpConnectionInfo);
        }

        private void btnHideConnInfo_Click(object sender, EventArgs e)
        {
            // Removing is guarded, so a second click, or a page hidden some other way, does
            // nothing.
            if (tabControl.TabPages.Contains(tpConnectionInfo))
            {
                tabControl.TabPages.Remove(tpConnectionInfo);
            }
        }

        private void miBackup_Click(object sender, EventArgs e)
        {
            DoBackup();
        }

        private void DoBackup()
        {
            // Same pattern as DoConnectionInfo: the backup page is added at the front if it is
            // missing, then selected.
            if (!tabControl.TabPages.Contains(tpBackup))
            {
                tabControl.TabPages.Insert(0, tpBackup);
            }

            tabControl.SelectedIndex = tabControl.TabPages.IndexOf(tpBackup);
        }

        private void miRestore_Click(object sender, EventArgs e)
        {
            DoRestore();
        }

        private void DoRestore()
        {
            // The restore page is added at the front if it is missing, then brought into view.
            if (!tabControl.TabPages.Contains(tpRestore))
            {
                tabControl.TabPages.Insert(0, tpRestore);
            }

            tabControl.SelectedIndex = tabControl.TabPages.IndexOf(tpRestore);
        }

        private void btnHideMap_Click(object sender, EventArgs e)
        {
            if (tabControl.TabPages.Contains(tpMap))
            {
                tabControl.TabPages.Remove(tpMap);
            }
        }

        private void btnHideRestore_Click(object sender, EventArgs e)
        {
            if (tabControl.TabPages.Contains(tpRestore))
            {
                tabControl.TabPages.Remove(tpRestore);
            }
        }

        private void btnHideBackup_Click(object sender, EventArgs e)
        {
            if (tabControl.TabPages.Contains(tpBackup))
            {
                tabControl.TabPages.Remove(tpBackup);
            }
        }

        private void miMap_Click(object sender, EventArgs e)
        {
            DoMap();
        }

        private void DoMap()
        {
            // The mapping page follows the same pattern. Opening it does not check for a
            // connection; btnMapExec needs the selected node.
            if (!tabControl.TabPages.Contains(tpMap))
            {
                tabControl.TabPages.Insert(0, tpMap);
            }

            tabControl.SelectedIndex = tabControl.TabPages.IndexOf(tpMap);
        }

        private void miConnect_Click(object sender, EventArgs e)
        {
            DoConnect();
        }

        private void cmiBackup_Click(object sender, EventArgs e)
        {
            DoBackup();
        }

        private void cmiRestore_Click(object sender, EventArgs e)
        {
            DoRestore();
        }

        private void cmiMap_Click(object sender, EventArgs e)
        {
            DoMap();
        }

        private void cmiConnectionInfo_Click(object sender, EventArgs e)
        {
            DoConnectionInfo();
        }

        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Cancelling here stops the context menu from opening until a connection node exists
            // and is selected. The context items, unlike the main menu items, are never disabled,
            // so this check is their only guard.
            if (treConn.Nodes.Count == 0 || treConn.SelectedNode == null)
            {
                e.Cancel = true;                
            }
        }
    }
}
