// The pieces of the Diadoc employees window (DiadocUser):
// the tree node data, the log record event, the search criteria and the search dialog.
using System;
using System.Windows.Forms;

namespace QuasaNex.Forms.DiadocForms.DiadocUserManager
{
    /// <summary>Узел организации в дереве сотрудников</summary>
    public class OrgNodeItem
    {
        public string BoxId { get; set; }
        public string OrgId { get; set; }
    }

    public class RecordItemEventArgs : EventArgs
    {
        public string Record { get; set; }
    }

    /// <summary>Условия поиска сотрудника</summary>
    public class FinderParam
    {
        public string LastName { get; set; }
        public string Email { get; set; }
    }

    /// <summary>Поиск сотрудника: фамилия и адрес почты</summary>
    public class DiadocUserFind : Form
    {
        private readonly TextBox textBoxLastName = new TextBox { Left = 100, Top = 12, Width = 220 };
        private readonly TextBox textBoxEmail = new TextBox { Left = 100, Top = 42, Width = 220 };

        public DiadocUserFind(FinderParam finder)
        {
            Text = "Поиск сотрудника";
            ClientSize = new System.Drawing.Size(335, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "Найти", Left = 164, Top = 75, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Отмена", Left = 245, Top = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Фамилия", Left = 10, Top = 15, Width = 85 }, textBoxLastName,
                new Label { Text = "Эл. почта", Left = 10, Top = 45, Width = 85 }, textBoxEmail, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            textBoxLastName.Text = finder.LastName;
            textBoxEmail.Text = finder.Email;
        }

        public FinderParam Finder => new FinderParam { LastName = textBoxLastName.Text, Email = textBoxEmail.Text };
    }
}
