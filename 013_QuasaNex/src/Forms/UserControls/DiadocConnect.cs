// The Diadoc connection strip that the Diadoc forms (checks, registry, watcher) dock at
// their top. It shows the sign-in state and opens DiadocInitForm.
using System;
using System.Drawing;
using System.Windows.Forms;
using DiadocApiAction;

namespace QuasaNex.Forms.UserControls
{
    public class DiadocConnect : UserControl
    {
        private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button button = new Button { Dock = DockStyle.Right, Width = 150, Text = "Подключение к Диадок" };

        public DiadocConnect()
        {
            Height = 32;
            Controls.Add(label);
            Controls.Add(button);
            button.Click += (s, e) => { new DiadocInitForm(null, null).ShowDialog(this); ShowState(); };
            DiadocInstance.CurrentApi.ConnectionChange += (s, e) => { if (!IsDisposed) ShowState(); };
            ShowState();
        }

        private void ShowState()
        {
            var connected = !string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken);
            label.ForeColor = connected ? Color.Green : Color.Black;
            label.Text = DiadocInstance.CurrentApi.ConnectStatus ?? DiadocInstance.NotAuthInDiadoc;
        }
    }
}
