// The password prompt that CabinetCbLoginExchange.runDataExchange opens when the
// password of the Bank of Russia cabinet is not saved.
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.Cabinet_CB
{
    public static class PasswordCabinetCB
    {
        /// <summary>Asks for the password of login at orgName; false when the prompt is cancelled.</summary>
        public static bool GetPassword(string orgName, string login, out string password)
        {
            using (var form = new Form { Text = "Пароль ЛК Банка России", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent,
                       ClientSize = new Size(360, 120), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var tb = new TextBox { Location = new Point(12, 50), Width = 336, UseSystemPasswordChar = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 84) };
                var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(273, 84) };
                form.Controls.AddRange(new Control[] { new Label { Text = $"{orgName}\nЛогин: {login}", Location = new Point(12, 9), AutoSize = true }, tb, ok, cancel });
                form.AcceptButton = ok; form.CancelButton = cancel;
                bool result = form.ShowDialog() == DialogResult.OK;
                password = result ? tb.Text : string.Empty;
                return result;
            }
        }
    }
}
