using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.Other
{
    /// <summary>
    /// The dialog of an unexpected error: the message in a scrollable, copyable text box and the given buttons.
    /// </summary>
    public class ErrorForm : Form
    {
        public static DialogResult ShowForm(string text, string caption, MessageBoxButtons buttons)
        {
            using (var form = new ErrorForm(text, caption, buttons))
                return form.ShowDialog();
        }

        private ErrorForm(string text, string caption, MessageBoxButtons buttons)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 260);
            MinimizeBox = MaximizeBox = false;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var results = buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.No, DialogResult.Yes }
                : buttons == MessageBoxButtons.OKCancel ? new[] { DialogResult.Cancel, DialogResult.OK } : new[] { DialogResult.OK };
            foreach (var result in results)
            {
                var button = new Button { DialogResult = result, Size = new Size(90, 26),
                    Text = result == DialogResult.Yes ? "Да" : result == DialogResult.No ? "Нет" : result == DialogResult.Cancel ? "Отмена" : "OK" };
                panel.Controls.Add(button);
                if (result == DialogResult.No || result == DialogResult.Cancel || results.Length == 1) CancelButton = button;
            }
            Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                Text = text.Replace("\n", "\r\n") });
            Controls.Add(panel);
        }
    }
}
