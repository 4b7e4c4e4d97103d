using System.Drawing;
using System.Windows.Forms;
using Autofac;
using QuasaNex.Interface;

namespace QuasaNex.Forms.Other
{
    /// <summary>
    /// The settings kept in the database for all users: whether the program asks for a login and
    /// whether user actions are logged. OK stores them.
    /// </summary>
    public class AdminSettingsForm : Form
    {
        public AdminSettingsForm()
        {
            Text = "Настройки администратора";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(380, 120);
            var settings = ServiceLocator.Container.Resolve<IAppDbSettingsService>();
            var auth = new CheckBox { Text = "Вход в программу по имени и паролю", Checked = settings.NeedAuthorization, Location = new Point(12, 12), AutoSize = true };
            var log = new CheckBox { Text = "Вести журнал действий пользователей", Checked = settings.UserActionLog, Location = new Point(12, 40), AutoSize = true };
            var ok = new Button { Text = "OK", Location = new Point(200, 82) };
            var cancel = new Button { Text = "Отмена", Location = new Point(290, 82), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                settings.NeedAuthorization = auth.Checked;
                settings.UserActionLog = log.Checked;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { auth, log, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
