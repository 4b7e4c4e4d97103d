/*
 * A popup checklist of counteragents. The caller passes (Id, Name, Selected) tuples, and the list
 * shows one tick box per tuple in the same order. OK or Cancel raises ItemsHasBeenChecked with the
 * result. On OK the event carries a new list whose Selected values are read back from the ticks by
 * position; on Cancel it carries the caller's own list unchanged. The control does not hide or
 * remove itself, so the subscriber has to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.NomenclatureForms
{
    public class CounteragentCheckedItemEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }
        public List<(int Id, string Name, bool Selected)> Counters { get; set; }
    }

    /// <summary>
    /// Popup list of the counteragents of the shown documents to filter by; OK or Cancel hands the
    /// ticks back through ItemsHasBeenChecked.
    /// </summary>
    public class CounteragentCheckedList : UserControl
    {
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly List<(int Id, string Name, bool Selected)> _counters;

        public event EventHandler<CounteragentCheckedItemEventArgs> ItemsHasBeenChecked;

        public CounteragentCheckedList(List<(int Id, string Name, bool Selected)> counters)
        {
            _counters = counters;
            Width = 300;
            BorderStyle = BorderStyle.FixedSingle;
            // An item without a name is shown by its id. List index i stays paired with
            // _counters[i], which Done relies on when it reads the ticks back.
            foreach (var c in counters) _list.Items.Add(c.Name ?? c.Id.ToString(), c.Selected);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена" };
            var ok = new Button { Text = "OK" };
            cancel.Click += (s, e) => Done(DialogResult.Cancel);
            ok.Click += (s, e) => Done(DialogResult.OK);
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_list);
            Controls.Add(buttons);
        }

        private void Done(DialogResult result) => ItemsHasBeenChecked?.Invoke(this, new CounteragentCheckedItemEventArgs
        {
            Result = result,
            Counters = result == DialogResult.OK
                ? _counters.Select((c, i) => (c.Id, c.Name, _list.GetItemChecked(i))).ToList()
                : _counters
        });
    }
}
