// The main window's "Обработка входящих счетов-фактур".
// It lists the incoming invoices of a Diadoc box and answers the selected ones through DiadocApiAction's
// TransferCommand: a receipt notice (SendInvoiceReceipt) or a correction request (SendInvoiceCorrectionRequest).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Diadoc.Api.Proto.Documents;
using DiadocApiAction.ApiCommand;

namespace QuasaNex.Forms.DiadocForms
{
    public class DocumentReply : Form
    {
        private readonly ComboBox comboBoxOrg = new ComboBox { Left = 5, Top = 5, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox textBoxCorrect = new TextBox { Left = 5, Top = 5, Width = 400 };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        private List<Document> documents = new List<Document>();

        public DocumentReply()
        {
            Text = "Обработка входящих счетов-фактур";
            Width = 900; Height = 500;
            // Bound by DataPropertyName to Document properties; with AutoGenerateColumns off, only
            // these four columns show.
            foreach (var (name, prop) in new[] { ("Документ", "Title"), ("Номер", "DocumentNumber"), ("Дата", "DocumentDate"), ("Тип", "TypeNamedId") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = name, DataPropertyName = prop, Width = 180 });
            var orgs = new OrganizationCommand().GetMyOrganizations()?.Organizations;
            // Key is the organisation's first box id (null when it has no box), Value its short
            // name, shown through DisplayMember "Value".
            orgs?.ForEach(o => comboBoxOrg.Items.Add(new KeyValuePair<string, string>(o.Boxes.FirstOrDefault()?.BoxId, o.ShortName)));
            comboBoxOrg.DisplayMember = "Value";
            if (comboBoxOrg.Items.Count > 0) comboBoxOrg.SelectedIndex = 0;
            var find = new Button { Text = "Найти", Left = 310, Top = 4 };
            find.Click += (s, e) => Find();
            var receipt = new Button { Text = "Извещение о получении", Left = 410, Top = 4, Width = 160 };
            receipt.Click += (s, e) => MessageBox.Show($"Отправлено извещений: {SendReceipts()}", Text);
            // Sits in the bottom panel next to textBoxCorrect, so sharing the receipt button's
            // Left does not overlap it.
            var correct = new Button { Text = "Уточнение", Left = 410, Top = 4, Width = 100 };
            correct.Click += (s, e) => MessageBox.Show($"Отправлено уточнений: {SendCorrections(textBoxCorrect.Text)}", Text);
            var top = new Panel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.AddRange(new Control[] { comboBoxOrg, find, receipt });
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            bottom.Controls.AddRange(new Control[] { textBoxCorrect, correct });
            // The Fill grid is added before the docked panels, so it takes the space they leave.
            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(bottom);
        }

        /// <summary>
        /// Null when nothing is selected or the organisation has no box; Find then leaves the list
        /// as it is.
        /// </summary>
        private string BoxId => comboBoxOrg.SelectedItem is KeyValuePair<string, string> kv ? kv.Key : null;

        /// <summary>Входящие счета-фактуры ящика</summary>
        public void Find()
        {
            if (BoxId == null) return;
            // A null result gives an empty list. Kept are documents whose type name starts with
            // "Invoice" or whose function starts with "СЧФ".
            documents = (new DocumentCommand().GetDocuments(BoxId, "Any.Inbound") ?? new List<Document>())
                .Where(w => w.DocumentType.ToString().StartsWith("Invoice") || (w.Function ?? "").StartsWith("СЧФ")).ToList();
            grid.DataSource = documents;
        }

        /// <summary>
        /// Row indexes map into documents because the grid is bound to that same list.
        /// </summary>
        private IEnumerable<Document> Selected => grid.SelectedRows.Cast<DataGridViewRow>().Select(r => documents[r.Index]);

        public int SendReceipts()
        {
            var count = 0;
            foreach (var doc in Selected.ToList())
            {
                // Only the entity whose EntityId matches the document is answered; if the message
                // or entity is not found, the document is skipped and not counted.
                var entity = new MessageCommand().GetMessage(BoxId, doc.MessageId, doc.EntityId)?.Entities.FirstOrDefault(f => f.EntityId == doc.EntityId);
                if (entity != null && new TransferCommand().SendInvoiceReceipt(entity, BoxId)) count++;
            }
            return count;
        }

        /// <summary>
        /// Every selected document gets the same text; only requests that TransferCommand reports
        /// as sent are counted.
        /// </summary>
        public int SendCorrections(string text) =>
            Selected.ToList().Count(doc => new TransferCommand().SendInvoiceCorrectionRequest(doc, BoxId, text));
    }
}
