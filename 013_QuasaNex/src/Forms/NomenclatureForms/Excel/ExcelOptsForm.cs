/*
 * Collects three import settings: the workbook path, the start cell text and the number of header
 * rows to skip. The caller reads them through the properties once the dialog returns OK. Nothing
 * is checked here, so the path may be empty and the cell text is passed on exactly as typed. Enter
 * and Esc act as OK and Cancel through AcceptButton and CancelButton.
 */
using System.Windows.Forms;

namespace QuasaNex.Forms.NomenclatureForms.Excel
{
    /// <summary>
    /// Choice of the workbook and of where the nomenclature table starts in it, for the import.
    /// </summary>
    public class ExcelOptsForm : Form
    {
        private readonly TextBox _path = new TextBox { Left = 130, Top = 12, Width = 300 };
        private readonly TextBox _cell = new TextBox { Left = 130, Top = 42, Width = 80, Text = "A1" };
        /// <summary>
        /// The header row count runs from 0 to 100 and starts at 1; the start cell starts as "A1".
        /// </summary>
        private readonly NumericUpDown _skip = new NumericUpDown { Left = 130, Top = 72, Width = 80, Maximum = 100, Value = 1 };

        public string ExcelFilePath => _path.Text;
        public string StartCell => _cell.Text;
        public int HeaderRowsToSkip => (int)_skip.Value;

        public ExcelOptsForm()
        {
            Text = "Импорт номенклатуры дел из Excel";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(480, 150);
            var browse = new Button { Text = "...", Left = 436, Top = 11, Width = 32 };
            browse.Click += (s, e) =>
            {
                // The filter offers .xlsx first, with all files as a fallback. Cancelling the file
                // dialog keeps whatever path is already in the box.
                using (var dlg = new OpenFileDialog { Filter = "Книга Excel (*.xlsx)|*.xlsx|Все файлы (*.*)|*.*" })
                    if (dlg.ShowDialog(this) == DialogResult.OK) _path.Text = dlg.FileName;
            };
            var ok = new Button { Text = "OK", Left = 300, Top = 110, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Отмена", Left = 385, Top = 110, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Файл", Left = 12, Top = 15, Width = 110 }, _path, browse,
                new Label { Text = "Начальная ячейка", Left = 12, Top = 45, Width = 110 }, _cell,
                new Label { Text = "Строк заголовка", Left = 12, Top = 75, Width = 110 }, _skip, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
