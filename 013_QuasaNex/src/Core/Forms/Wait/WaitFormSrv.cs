using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Core.Forms.Wait
{
    /// <summary>
    /// "Please wait" window shown while a long operation runs on the calling thread: Show opens it
    /// (over the owner when one is given) and paints it at once; Dispose closes it.
    /// </summary>
    public class WaitFormSrv : IDisposable
    {
        private Form _form;

        public void Show(string text, string caption = "Пожалуйста, подождите") => Show(null, text, caption);

        public void Show(IWin32Window owner, string text, string caption = "Пожалуйста, подождите")
        {
            Close();
            _form = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen,
                ClientSize = new Size(380, 70),
                Cursor = Cursors.WaitCursor
            };
            _form.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            if (owner != null) _form.Show(owner); else _form.Show();
            _form.Refresh();
            Application.DoEvents();
        }

        public void Close()
        {
            if (_form == null) return;
            _form.Close();
            _form.Dispose();
            _form = null;
        }

        public void Dispose() => Close();
    }
}
