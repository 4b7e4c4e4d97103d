using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Core.Forms.MessageForm
{
    /// <summary>
    /// What MessageForm shows. BoolProperty is "show this message again": the form's
    /// "do not show again" box starts unticked when it is true and writes it back when closed.
    /// </summary>
    public class MessageInfo
    {
        public string Caption { get; set; }
        public string Message { get; set; }
        public bool BoolProperty { get; set; }
    }

    /// <summary>
    /// A reminder with a "do not show again" box.
    /// </summary>
    public class MessageForm : Form
    {
        public MessageForm(MessageInfo info)
        {
            Text = info.Caption;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 170);
            var text = new Label { Text = info.Message, Location = new Point(12, 12), Size = new Size(436, 100) };
            var dontShow = new CheckBox { Text = "Больше не показывать это сообщение", Checked = !info.BoolProperty, Location = new Point(12, 132), AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(373, 128) };
            Controls.AddRange(new Control[] { text, dontShow, ok });
            AcceptButton = CancelButton = ok;
            FormClosed += (s, e) => info.BoolProperty = !dontShow.Checked;
        }
    }
}
