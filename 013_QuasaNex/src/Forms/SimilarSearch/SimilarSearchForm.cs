// The main window's "Поиск похожих документов Диадок".
// It sets the criteria of RalleRo.Data's Services.diadocSearchSimilar (fields that must coincide, send date
// range) and lists the documents found.
using System;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.SimilarSearch
{
    public class SimilarSearchForm : Form
    {
        private readonly CheckedListBox checks = new CheckedListBox { Dock = DockStyle.Left, Width = 220, CheckOnClick = true };
        private readonly DateTimePicker dateFrom = new DateTimePicker { Left = 5, Top = 5, Width = 140 };
        private readonly DateTimePicker dateTo = new DateTimePicker { Left = 150, Top = 5, Width = 140 };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        /// <summary>
        /// These positions map one to one to the criteria flags in Find, so reordering this array
        /// means changing Find as well.
        /// </summary>
        private static readonly string[] names = { "Контрагент", "Название", "Тип", "Номер", "Дата документа", "Дата отправки", "Имя файла" };

        public SimilarSearchForm()
        {
            Text = "Поиск похожих документов Диадок";
            Width = 900; Height = 500;
            checks.Items.AddRange(names);
            // Every criterion starts checked, so a first search demands that all seven fields
            // coincide.
            for (int i = 0; i < names.Length; i++) checks.SetItemChecked(i, true);
            dateFrom.Value = DateTime.Today.AddMonths(-1);
            dateTo.Value = DateTime.Today;
            var find = new Button { Text = "Найти", Left = 300, Top = 4 };
            find.Click += (s, e) => Find();
            var top = new Panel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.AddRange(new Control[] { dateFrom, dateTo, find });
            // Docking lays out the last added control first, so the top panel takes the top edge,
            // the list takes the left, and the grid fills the rest.
            Controls.Add(grid);
            Controls.Add(checks);
            Controls.Add(top);
        }

        public void Find()
        {
            // Position 0 Контрагент maps to byCounteragentId, and so on through position 6 Имя
            // файла to byFileName.
            bool on(int i) => checks.GetItemChecked(i);
            // Time parts are cut from both dates, and the upper bound moves to the midnight after
            // the chosen day, so the 10th becomes 00:00 on the 11th.
            var criteria = new RalleRo.Data.Factories.Service.CriteriaDadocSearchSimilar
            {
                byCounteragentId = on(0), byTitle = on(1), byType = on(2), byDocumentNumber = on(3),
                byDocumentDate = on(4), bySendTimestamp = on(5), byFileName = on(6),
                dateFrom = dateFrom.Value.Date, dateTo = dateTo.Value.Date.AddDays(1)
            };
            Cursor = Cursors.WaitCursor;
            // ToList materializes the results so the grid binds to a list. On any exception a
            // warning is shown and the old rows stay, and finally resets the cursor either way.
            try { grid.DataSource = new RalleRo.Data.Factories.Service.Services(criteria).diadocSearchSimilar().ToList(); }
            catch (Exception ex) { MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            finally { Cursor = Cursors.Default; }
        }
    }
}
