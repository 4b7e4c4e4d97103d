/*
 * Extends the WinForms date picker so it can show an empty field: a Custom format of a single
 * space hides the date, and switching to Short shows it again. The control starts blank; closing
 * the dropdown, a value change and plain key presses reveal the date, Delete and Ctrl+X blank it,
 * and Ctrl+C and Ctrl+V move the value through the clipboard as text.
 */
using System;
using System.Windows.Forms;
using QuasaNex.Core;

namespace QuasaNex.Core.AlteredControl
{
    public class DateTimePickerClientEdo : DateTimePicker
    {
        public DateTimePickerClientEdo()
        {            
            // Blanking changes only the display, and Value still holds a date, so callers must
            // check for Format == Custom to tell whether the field is empty.
            Format = DateTimePickerFormat.Custom;
            CustomFormat = " ";
            KeyDown += DateTimePickerClientEdo_KeyDown;
            ValueChanged += OnValueChanged;
            CloseUp += DateTimePickerClientEdo_CloseUp;
            // Sets the picker's lower bound to the earliest date it supports so early dates can be
            // set through Value.
            MinDate = DateTimePicker.MinimumDateTime;
        }

        private void DateTimePickerClientEdo_CloseUp(object sender, EventArgs e)
        {
            (sender as DateTimePicker).Format = DateTimePickerFormat.Short;
        }

        protected void OnValueChanged(object sender, EventArgs e)
        {
            var d = sender as DateTimePicker;
            if (d.Format == DateTimePickerFormat.Custom)
            {
                d.Format = DateTimePickerFormat.Short;
            }
        }

        private void DateTimePickerClientEdo_KeyDown(object sender, KeyEventArgs e)
        {
            var d = sender as DateTimePicker;

            if (e.KeyCode == Keys.Delete)
            {
                d.Format = DateTimePickerFormat.Custom;
                d.CustomFormat = " ";
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                DateTime tempDt;
                // Parses the clipboard text with the current culture; when parsing fails,
                // e.Handled stays false and the key's default processing still runs.
                if (DateTime.TryParse(Clipboard.GetText(), out tempDt))
                {
                    d.Value = tempDt;

                    // Checked again because ValueChanged does not fire when the pasted date equals
                    // the current Value, which would leave a blank field blank.
                    if (d.Format == DateTimePickerFormat.Custom)
                    {
                        d.Format = DateTimePickerFormat.Short;
                    }

                    e.Handled = true;
                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(d.Value.ToString());
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.X)
            {
                Clipboard.SetText(d.Value.ToString());
                d.Format = DateTimePickerFormat.Custom;
                d.CustomFormat = " ";
                e.Handled = true;
            }
            else if (e.Modifiers == Keys.None && d.Format == DateTimePickerFormat.Custom)
            {
                d.Format = DateTimePickerFormat.Short;
            }
        }
    }
}
