/*
 * Lets the user tick any of three fixed function codes, starting from the codes passed in. On OK
 * it raises ItemsHasBeenChecked with the ticked codes, and the dialog then closes with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.SearchForm
{
    /// <summary>
    /// This is a different type from the SelectedItemEventArgs in QuasaNex.Forms.Sbis.
    /// </summary>
    public class SelectedItemEventArgs : EventArgs
    {
        public string[] Functions { get; set; }
    }

    /// <summary>
    /// Choice of the UPD functions (СЧФ, СЧФДОП, ДОП) the search is limited to; OK hands the checked ones on
    /// through ItemsHasBeenChecked.
    /// </summary>
    public class FunctionSelectForm : Form
    {
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public event EventHandler<SelectedItemEventArgs> ItemsHasBeenChecked;

        public FunctionSelectForm(string[] selected)
        {
            Text = "Функции документа";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 140);
            foreach (var f in new[] { "СЧФ", "СЧФДОП", "ДОП" })
                _list.Items.Add(f, selected.Contains(f));
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // Codes come out in list order: ticking ДОП and СЧФ gives {"СЧФ", "ДОП"}.
            ok.Click += (s, e) => ItemsHasBeenChecked?.Invoke(this, new SelectedItemEventArgs { Functions = _list.CheckedItems.Cast<string>().ToArray() });
            Controls.Add(_list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
