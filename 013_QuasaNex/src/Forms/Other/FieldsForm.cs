using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.Other
{
    /// <summary>
    /// A dialog of labelled text fields with OK and Cancel, the plain layout of the small edit dialogs
    /// (connection, profile, department, user, password). OK closes the dialog only when Check
    /// returns no message; otherwise the message is shown and the dialog stays open.
    /// </summary>
    public class FieldsForm : Form
    {
        private int _top = 10;
        protected readonly Button buttonOk = new Button { Text = "OK", Size = new Size(80, 26) };
        protected readonly Button buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Size = new Size(80, 26) };

        public FieldsForm(string caption)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(460, 60);
            Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            buttonOk.Click += (s, e) =>
            {
                var error = Check();
                if (error != null)
                {
                    MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Apply();
                DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Adds a labelled text box under the previous one.</summary>
        protected TextBox AddField(string label, string text, bool password = false, bool readOnly = false)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, _top + 3), Size = new Size(150, 20) });
            var box = new TextBox { Text = text ?? "", Location = new Point(165, _top), Size = new Size(285, 22), ReadOnly = readOnly };
            if (password) box.PasswordChar = '*';
            Controls.Add(box);
            _top += 30;
            ClientSize = new Size(460, _top + 45);
            buttonOk.Location = new Point(280, _top + 10);
            buttonCancel.Location = new Point(370, _top + 10);
            return box;
        }

        /// <summary>Returns the reason the entered values can't be accepted, or null.</summary>
        protected virtual string Check() => null;

        /// <summary>Copies the accepted values to the edited object.</summary>
        protected virtual void Apply() { }
    }
}
