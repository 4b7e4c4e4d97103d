using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.Users;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace QuasaNex.Tests
{
    [Collection("main")]
    public class StartTests
    {
        /// <summary>The login form as the start shows it when the database asks for authorization, answered as a user would.</summary>
        [Fact]
        public void Login_RefusesAWrongPassword_AndSignsInWithTheRightOne()
        {
            using (var form = new LoginForm())
            {
                form.Show();
                var boxes = form.Controls.OfType<TextBox>().ToArray();
                form.Controls.OfType<RadioButton>().First(r => r.Text == "По паролю").Checked = true;
                boxes[0].Text = "ADMIN";
                boxes[1].Text = "не тот";
                form.AcceptButton.PerformClick();
                Assert.True(form.Visible);
                Assert.Contains(form.Controls.OfType<Label>(), l => l.Text == "Неверное имя пользователя или пароль.");

                boxes[1].Text = "admin";
                form.AcceptButton.PerformClick();
                Assert.False(form.Visible);
                Assert.True(form.IsSuccess);
                Assert.Equal("admin", SecContext.Obj.CurrentUser.UserName);
            }
        }

        /// <summary>
        /// QuasaNex.exe as the user starts it (in an application domain of its own, so that it is the entry assembly):
        /// the version check, the default admin (NeedAuthorization=False), the main window with the start wizard and the
        /// backup reminder over it, the tree of the stored documents; closing the window (answered "Yes") ends Main.
        /// </summary>
        [Fact]
        public void Start_ReachesTheMainWindowWithTheTreeOfTheStoredDocuments()
        {
            var subjects = new SubjectFactory();
            var org = subjects.AddSubject(new SubjectRow { Inn = "7705000019", Kpp = "770501001", ShortName = "ООО Стартовая", FullName = "ООО Стартовая", Master = true });
            var counteragent = subjects.AddSubject(new SubjectRow { Inn = "7706000019", Kpp = "770601001", ShortName = "ООО Встречная", FullName = "ООО Встречная" });
            new ScanFlowFactory().SetScanFlow(new ScanFlowRow { Name = "Договор", DocDate = new DateTime(2023, 8, 1), OrganizationId = org, CounteragentId = counteragent });
            LocalSettings.Instance.LaunchStartWizard = true;
            LocalSettings.Instance.LastBackupMessage = true;
            LocalSettings.Instance.BackupDbLastCheckDate = DateTime.Today.AddDays(-1);

            var domain = AppDomain.CreateDomain("QuasaNex", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Ui.RunProgram(domain, AnswerTheStart);
                var dialogs = (string[])domain.GetData("dialogs");
                var tree = (string[])domain.GetData("tree");

                Assert.Equal("admin", domain.GetData("user"));
                Assert.Equal("Начало работы", dialogs.First());
                Assert.Contains(tree, p => p.StartsWith("Стартовая\\") && p.EndsWith("\\2023\\III квартал\\Встречная"));
                Assert.Equal("Баланс-2: Архив ЭДО", dialogs.Last());
                // The reminder closed without "do not show again" stays on.
                Assert.Equal(true, domain.GetData("backupMessage"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>In the program's domain: answers its dialogs, reads the main window, then closes it.</summary>
        static void AnswerTheStart()
        {
            var dialogs = new List<string>();
            var until = DateTime.Now.AddSeconds(90);
            var closing = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog != null)
                {
                    dialogs.Add(dialog.Text);
                    AppDomain.CurrentDomain.SetData("dialogs", dialogs.ToArray());
                    dialog.DialogResult = dialog.GetType().Name != "MessageBoxForm" ? DialogResult.OK
                        : dialog.Text == "Баланс-2: Архив ЭДО" ? DialogResult.Yes : DialogResult.No;
                    return;
                }
                var main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (closing || main == null || !dialogs.Contains("Резервное копирование базы данных") && DateTime.Now < until) return;
                closing = true;
                var tree = main.Controls.Find("treeViewMain", true).OfType<TreeView>().Single();
                AppDomain.CurrentDomain.SetData("tree", tree.Nodes.Cast<TreeNode>().SelectMany(Nodes).Select(n => n.FullPath).ToArray());
                AppDomain.CurrentDomain.SetData("user", SecContext.Obj.CurrentUser?.UserName);
                AppDomain.CurrentDomain.SetData("backupMessage", LocalSettings.Instance.LastBackupMessage);
                // Closed from the message loop, so that this timer answers the question it asks.
                main.BeginInvoke(new Action(main.Close));
            };
            timer.Start();
        }

        static IEnumerable<TreeNode> Nodes(TreeNode node) => new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Nodes));
    }
}
