using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.UserControls
{
    /// <summary>How an inline text edit ended: OK with the new text, or Cancel.</summary>
    public class TextEditResultEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }
        public string ReturnValue { get; set; }
    }

    /// <summary>How an inline date edit ended: OK with the new date, or Cancel.</summary>
    public class DateTimeEditResultEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }
        public DateTime ReturnValue { get; set; }
    }

    /// <summary>
    /// A small editor placed over a form next to the field it edits: the editor control with OK and
    /// Cancel buttons; Enter is OK, Escape is Cancel. The owner removes it in the result handler.
    /// </summary>
    public abstract class InlineEditControl : UserControl
    {
        protected InlineEditControl(Control editor)
        {
            Size = new Size(260, 26);
            BorderStyle = BorderStyle.FixedSingle;
            var ok = new Button { Text = "OK", Size = new Size(36, 22), Location = new Point(180, 1) };
            var cancel = new Button { Text = "X", Size = new Size(36, 22), Location = new Point(218, 1) };
            editor.Location = new Point(1, 2);
            editor.Width = 176;
            ok.Click += (s, e) => Finish(DialogResult.OK);
            cancel.Click += (s, e) => Finish(DialogResult.Cancel);
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) Finish(DialogResult.OK);
                else if (e.KeyCode == Keys.Escape) Finish(DialogResult.Cancel);
            };
            Controls.AddRange(new[] { editor, ok, cancel });
            Enter += (s, e) => editor.Focus();
        }

        protected abstract void Finish(DialogResult result);
    }

    public class TextEditUserControl : InlineEditControl
    {
        private readonly TextBox _box;

        public event EventHandler<TextEditResultEventArgs> TextHasBeenEdited;

        public TextEditUserControl(string text) : this(new TextBox { Text = text }) { }

        private TextEditUserControl(TextBox box) : base(box) => _box = box;

        protected override void Finish(DialogResult result) =>
            TextHasBeenEdited?.Invoke(this, new TextEditResultEventArgs { Result = result, ReturnValue = _box.Text });
    }

    public class DateTimePickerUserControl : InlineEditControl
    {
        private readonly DateTimePicker _picker;

        public event EventHandler<DateTimeEditResultEventArgs> DateTimeHasBeenEdited;

        public DateTimePickerUserControl(DateTime value) : this(new DateTimePicker { Format = DateTimePickerFormat.Short, Value = value }) { }

        private DateTimePickerUserControl(DateTimePicker picker) : base(picker) => _picker = picker;

        protected override void Finish(DialogResult result) =>
            DateTimeHasBeenEdited?.Invoke(this, new DateTimeEditResultEventArgs { Result = result, ReturnValue = _picker.Value });
    }
}
