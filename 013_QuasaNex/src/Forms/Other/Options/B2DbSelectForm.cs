using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core;

namespace QuasaNex.Forms.Other.Options
{
    /// <summary>
    /// The choice of the database at the start, from the connections saved in the user settings: OK marks the
    /// chosen one as selected; closing the dialog otherwise keeps the selection as it was.
    /// </summary>
    public class B2DbSelectForm : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", IntegralHeight = false };

        public B2DbSelectForm(List<B2DbConnectionValue> connections)
        {
            Text = "Выбор базы данных";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 240);
            var ok = new Button { Text = "OK", Size = new Size(80, 26), Location = new Point(180, 6) };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Size = new Size(80, 26), Location = new Point(270, 6) };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 38 };
            bottom.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(_list);
            Controls.Add(bottom);
            AcceptButton = ok;
            CancelButton = cancel;
            _list.Items.AddRange(connections.Cast<object>().ToArray());
            _list.SelectedItem = connections.FirstOrDefault(c => c.Selected) ?? connections.FirstOrDefault();
            ok.Click += (s, e) => Choose();
            _list.DoubleClick += (s, e) => Choose();
        }

        private void Choose()
        {
            if (!(_list.SelectedItem is B2DbConnectionValue value)) return;
            LocalSettings.SetSelectedB2DbConnection(value.Name);
            DialogResult = DialogResult.OK;
        }
    }
}
