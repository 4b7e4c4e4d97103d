using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using QuasaNex.Domain.Items.Subject;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.Services.ImportOrgTirazh
{
    /// <summary>
    /// Imports a list of organizations into the directory from an Excel sheet: the first sheet, a
    /// header row, then ИНН, КПП, short name, full name and, in the fifth column, "1"/"да" for my
    /// organizations. An organization the directory already holds (by INN and KPP) is kept as it is.
    /// </summary>
    public class ImportOrgTirazhForm : Form
    {
        private readonly TextBox _file = new TextBox { Location = new Point(10, 12), Width = 420, ReadOnly = true };
        private readonly TextBox _log = new TextBox { Location = new Point(10, 44), Size = new Size(530, 220), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public ImportOrgTirazhForm()
        {
            Text = "Импорт организаций";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(550, 310);
            var browse = new Button { Text = "Файл...", Location = new Point(440, 10), Width = 100 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "Книга Excel (*.xlsx)|*.xlsx" })
                    if (dlg.ShowDialog(this) == DialogResult.OK) _file.Text = dlg.FileName;
            };
            var import = new Button { Text = "Загрузить", Location = new Point(440, 272), Width = 100 };
            import.Click += (s, e) => { if (_file.Text.Length > 0) _log.Text = Import(_file.Text); };
            Controls.AddRange(new Control[] { _file, browse, _log, import });
        }

        /// <summary>Imports the sheet and returns the report: added, already present, refused rows.</summary>
        public static string Import(string path)
        {
            int added = 0, present = 0;
            var report = new System.Text.StringBuilder();
            var factory = new SubjectFactory();
            using (var book = new XLWorkbook(path))
                foreach (var row in book.Worksheet(1).RowsUsed().Skip(1))
                {
                    string Cell(int i) => row.Cell(i).GetString().Trim();
                    var subject = new SubjectRow { Inn = Cell(1), Kpp = Cell(2), ShortName = Cell(3), FullName = Cell(4).Length > 0 ? Cell(4) : Cell(3),
                        Master = Cell(5) == "1" || Cell(5).Equals("да", StringComparison.OrdinalIgnoreCase) };
                    if (!(subject.Inn.Length == 10 || subject.Inn.Length == 12) || !subject.Inn.All(char.IsDigit) || subject.ShortName.Length == 0)
                    {
                        report.AppendLine($"Строка {row.RowNumber()}: неверный ИНН или пустое наименование.");
                        continue;
                    }
                    if (factory.GetSubject(subject, false) != 0) present++;
                    else if (factory.GetSubject(subject) != 0) added++;
                    else report.AppendLine($"Строка {row.RowNumber()}: организация не добавлена.");
                }
            return $"Добавлено: {added}, уже в справочнике: {present}.{Environment.NewLine}{report}";
        }
    }
}
