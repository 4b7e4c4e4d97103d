/*
 * Holds two modal editors that change an object passed in by the caller in place and report
 * success only through DialogResult.OK. SchemeEdit fills a SchemeOne from a name box, a list of
 * SubjectFactory's master subjects, a date picker and a note. SchemeNodesEdit renames one
 * TreeNode. Nothing is written to the object unless OK passes its check, and neither editor stores
 * anything itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Scheme;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.Forms.SchemeForms
{
    /// <summary>
    /// Card of a portfolio: name, owning organization, date and note. OK writes them into the
    /// given SchemeOne (a portfolio with no scheme yet gets an empty one named after it); the
    /// caller stores it.
    /// </summary>
    public class SchemeEdit : Form
    {
        public SchemeEdit(SchemeOne scheme)
        {
            Text = "Портфель документов";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 210);
            var name = new TextBox { Left = 120, Top = 12, Width = 320, Text = scheme.Name };
            var orgs = new ComboBox { Left = 120, Top = 42, Width = 320, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "ShortName", ValueMember = "Id" };
            // A default date, meaning DateTime.MinValue, is taken as never set, so the current
            // date is offered instead.
            var date = new DateTimePicker { Left = 120, Top = 72, Width = 150, Value = scheme.SetSchemeDate == default ? DateTime.Now : scheme.SetSchemeDate };
            var note = new TextBox { Left = 120, Top = 102, Width = 320, Height = 55, Multiline = true, Text = scheme.Note };
            var masters = new SubjectFactory().GetMasterSubjectList().ToList();
            orgs.DataSource = masters;
            // Keeps the portfolio's organization when it is in the list, otherwise falls back to
            // the first one. An empty list leaves nothing selected, and the OK check then blocks
            // saving.
            orgs.SelectedItem = masters.FirstOrDefault(f => f.Id == scheme.MasterId) ?? masters.FirstOrDefault();
            // OK has no DialogResult of its own, so the form stays open until the handler sets one
            // after validation.
            var ok = new Button { Text = "OK", Left = 280, Top = 172 };
            var cancel = new Button { Text = "Отмена", Left = 365, Top = 172, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(name.Text) || orgs.SelectedValue == null)
                {
                    MessageBox.Show("Укажите наименование портфеля и организацию.", "Проверка значений", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                scheme.Name = name.Text;
                // SelectedValue is the subject's Id through ValueMember, and the combo's Text is
                // the displayed ShortName.
                scheme.MasterId = (int)orgs.SelectedValue;
                scheme.MasterName = orgs.Text;
                scheme.SetSchemeDate = date.Value;
                scheme.Note = note.Text;
                // A scheme XML is only built when none exists, so renaming a portfolio keeps its
                // tree. It runs after Name is assigned, so a new tree takes the new name.
                if (string.IsNullOrEmpty(scheme.XmlScheme)) scheme.XmlScheme = SchemeTree.BuildEmptySchemeXml(scheme.Name);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Наименование", Left = 12, Top = 15, Width = 105 }, name,
                new Label { Text = "Организация", Left = 12, Top = 45, Width = 105 }, orgs,
                new Label { Text = "Дата", Left = 12, Top = 75, Width = 105 }, date,
                new Label { Text = "Примечание", Left = 12, Top = 105, Width = 105 }, note, ok, cancel
            });
            // Enter clicks OK, so it goes through the same validation.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>
    /// Renames a folder of the portfolio tree; OK writes the text into the node and the last part of
    /// its path name (the caller then rebuilds the path with SchemeTree.RenameTreeNodeName).
    /// </summary>
    public class SchemeNodesEdit : Form
    {
        public SchemeNodesEdit(TreeNode node)
        {
            Text = "Папка портфеля";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(400, 80);
            var name = new TextBox { Left = 12, Top = 12, Width = 376, Text = node.Text };
            var ok = new Button { Text = "OK", Left = 220, Top = 45 };
            var cancel = new Button { Text = "Отмена", Left = 305, Top = 45, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                // A blank name is ignored without a message, and the dialog stays open.
                if (string.IsNullOrWhiteSpace(name.Text)) return;
                // Name is set as well as Text, so the node's key, which keyed lookups in
                // TreeNodeCollection use, matches its new caption.
                node.Text = node.Name = name.Text;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { name, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
