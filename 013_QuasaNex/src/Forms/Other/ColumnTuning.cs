using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using RalleRo.Data.Factories.FactUser;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Security.User;

namespace QuasaNex.Forms.Other
{
    /// <summary>
    /// Which columns of a document grid are shown. OK applies the ticks to the columns and stores
    /// them where the grid reads them back: for the main window's band the user's "MainGridColumns"
    /// layout (name, position, width, visibility, sorting), for the search window the
    /// FindFileViewColumns flags ("1"/"0" per column index).
    /// </summary>
    public class ColumnTuning : Form
    {
        private readonly DataGridViewColumnCollection _columns;
        private readonly WhichGrid _grid;
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public ColumnTuning(DataGridViewColumnCollection columns, WhichGrid grid)
        {
            _columns = columns;
            _grid = grid;
            Text = "Настройка отображения колонок";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 420);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (var column in Tuned)
                _list.Items.Add(column.HeaderText, column.Visible);
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) Apply(); };
        }

        /// <summary>The columns with a header, in display order.</summary>
        private DataGridViewColumn[] Tuned => _columns.Cast<DataGridViewColumn>()
            .Where(c => !string.IsNullOrWhiteSpace(c.HeaderText)).OrderBy(c => c.DisplayIndex).ToArray();

        private void Apply()
        {
            var tuned = Tuned;
            for (int i = 0; i < tuned.Length; i++)
                tuned[i].Visible = _list.GetItemChecked(i);

            if (_grid == WhichGrid.FindFiles)
            {
                LocalSettings.Instance.FindFileViewColumns =
                    string.Join(";", _columns.Cast<DataGridViewColumn>().Select(c => c.Visible ? "1" : "0"));
                return;
            }

            const string key = "MainGridColumns";
            var userId = SecContext.Obj.CurrentUser.UserId;
            var factory = new UserSettingFactory();
            var old = factory.GetUserSetting(userId, new[] { SettingType.Grid }, key).FirstOrDefault();
            var oldLayout = old == null ? new JArray() : JArray.Parse(old.Value);
            var layout = new JArray(_columns.Cast<DataGridViewColumn>().Select(c => new JObject
            {
                ["ColumnName"] = c.Name,
                ["Visibility"] = c.Visible,
                ["PositionIdx"] = c.DisplayIndex,
                ["Width"] = c.Width,
                ["IsSorted"] = oldLayout.FirstOrDefault(o => (string)o["ColumnName"] == c.Name)?["IsSorted"]
                               ?? new JObject { ["Item1"] = false, ["Item2"] = 0 }
            }));
            factory.RemoveUserSetting(userId, new[] { SettingType.Grid }, key);
            factory.SetUserSetting(new System.Collections.Generic.List<UserSettingRow>
            {
                new UserSettingRow { UserId = userId, SettingType = SettingType.Grid, Keys = key, Value = layout.ToString() }
            });
        }
    }
}
