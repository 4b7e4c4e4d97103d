/*
 * Saves the visible columns of a DataGridView as a single-sheet .xlsx file using the Open XML SDK.
 * The user picks the path in a save dialog, and cancelling ends the method before anything is
 * written. Inside a using block the workbook gets column widths, a header row of column titles,
 * then one row per grid row, with every cell written as a string. After the block closes the file,
 * the user may open Explorer with it selected.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Windows.Forms;

namespace QuasaNex.ExportXml
{
    public class ExportDataGridViewToXml
    {
        #region [--- FUNCTION ---]

        public static void ExportGridToXml(DataGridView dataGrid, string info = null)
        {
            var infoNew = info ?? "Список документов";
            string newInfo = infoNew + " - ";
            // With no info, the suggested name is the default label, " - ", and twelve digits for
            // day, month, two-digit year, hour, minute and second.
            string fileName = newInfo + DateTime.Now.ToString("ddMMyyhhmmss");
            var saveFileDialog = new SaveFileDialog
            {
                FileName = fileName,
                DefaultExt = "xlsx",
                Filter = "Книга Excel (*.xlsx)|*.xlsx|Все файлы (*.*)|*.*"
            };

            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

            fileName = saveFileDialog.FileName;

            using (SpreadsheetDocument document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                document.AddWorkbookPart();
                document.WorkbookPart.Workbook = new Workbook();
                document.WorkbookPart.Workbook.Sheets = new Sheets();

                var part = document.WorkbookPart.AddNewPart<WorksheetPart>();
                var sheetData = new SheetData();

                part.Worksheet = new Worksheet(sheetData);

                // Устанавливаем ширину столбцов в соответствии с шириной в DataGridView
                var columns = part.Worksheet?.GetFirstChild<Columns>();
                // A freshly built worksheet holds only SheetData, so a new Columns element is made
                // here and must be inserted later.
                bool needToInsertColumns = false;
                if (columns == null)
                {
                    columns = new Columns();
                    needToInsertColumns = true;
                }

                foreach (DataGridViewColumn dataGridViewColumn in dataGrid.Columns)
                {
                    if (!dataGridViewColumn.Visible) continue;
                    // Min and Max get the same one-based index, taken from the column's position
                    // among all grid columns, so each entry describes exactly one column.
                    var columnIndex = Convert.ToUInt32(dataGrid.Columns.IndexOf(dataGridViewColumn) + 1);
                    // Width uses integer division before it becomes a double, so a 103-pixel
                    // column gets width 20.
                    columns.Append(new Column
                    {
                        Min = columnIndex, // номер столбца (min)
                        Max = columnIndex, // номер столбца (max)
                                          // ширина столбца = ширина в DataGridView / 5, при большей кратности в точности неясно где обрезается по краям
                                          Width = dataGridViewColumn.Width / 5,
                        CustomWidth = true,
                        BestFit = true
                    });
                }
                // Columns goes in at position 0 so that it precedes SheetData, the element order
                // the worksheet schema requires.
                if (needToInsertColumns)
                    part.Worksheet.InsertAt(columns, 0);

                Sheets sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>();

                // The relationship id is how the sheet entry in the workbook refers to the
                // worksheet part added above.
                string relationshipId = document.WorkbookPart.GetIdOfPart(part);

                var sheet = new Sheet
                {
                    Id = relationshipId,
                    SheetId = 1,
                    Name = "Список документов"
                };
                sheets.Append(sheet);

                var headerRow = new Row();

                // Header cells use the same Visible filter as the data cells below, so titles and
                // values line up column for column.
                foreach (DataGridViewColumn column in dataGrid.Columns)
                {
                    if (column.Visible)
                    {
                        headerRow.AppendChild(new Cell
                        {
                            DataType = CellValues.String,
                            CellValue = new CellValue(column.HeaderText)
                        });
                    }
                }

                sheetData.AppendChild(headerRow);

                foreach (DataGridViewRow dsrow in dataGrid.Rows)
                {
                    var newRow = new Row();
                    foreach (DataGridViewCell dataGridViewCell in dsrow.Cells)
                    {
                        if (!dataGridViewCell.OwningColumn.Visible) continue;
                        newRow.AppendChild(new Cell
                        {
                            DataType = CellValues.String,
                            CellValue = new CellValue(dataGridViewCell.Value?.ToString())
                        });
                    }
                    sheetData.AppendChild(newRow);
                }
            }

            // The using block has already disposed the document, so the file is complete on disk
            // before Explorer can show it. Button2 makes No the default answer.
            if (MessageBox.Show(@"Перейти в папку с сохраненным файлом?", @"Перейти к файлу", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The path is quoted after "/select," so that a path containing spaces reaches
                // Explorer as one argument.
                System.Diagnostics.Process.Start("explorer.exe", @"/select, " + "\"" + fileName + "\"");
            }
        }

        #endregion
    }
}
