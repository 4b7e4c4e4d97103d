/*
 * Builds an inventory of reviewed documents, either as an Excel workbook or as an HTML page. For
 * Excel, MakeXslxInventory runs TypeDocDataXlsx for each document on the thread pool and collects
 * InventoryRecord lists keyed by the document's position. WriteDataToXlsx then asks for a folder
 * and passes that dictionary to the portrait or landscape writer. For HTML, MakeHtmlInventory runs
 * TypeDocData for each document and appends plain-text blocks to MainStrBuilder, which
 * PreparationInfo turns into tables in a temporary HTML file. Both paths read each document's
 * files through MediaFactory and match detached signatures to main files with
 * CryptoHelper.SignMatch.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using NLog;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.DocumentFormatOpenXml;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Media;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuasaNex.Forms.Reports.DocInventory
{
    public class DocumentInventory
    {
        /// <summary>
        /// Shared by both paths; a failure on one document is logged here and the run goes on to
        /// the next document.
        /// </summary>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Дополнительная строка для формирования отчета по выбранным документам
        /// </summary>
        public StringBuilder MainStrBuilder = new StringBuilder();

        public void MakeHtmlInventory(long[] docIds, String modulus)
        {
        }

        /// <summary>
        /// isLandscape chooses one row per document (CreateLandscapeBook) or one row per record
        /// (CreatePortraitBook); progress gets the 1-based position of each finished document.
        /// </summary>
        public async Task MakeXslxInventory(IProgress<int> progress, List<DocReview> docReview, string modulus, bool isLandscape)
        {
            // Keys are positions in docReview. A document whose processing failed gets no entry,
            // so every total in the workbook counts only documents that produced records.
            var summary = new Dictionary<int, List<InventoryRecord>>();

            {
                foreach (var doc in docReview)
                {
                    // IndexOf returns the first matching position, so a document listed twice gets
                    // the same key both times; the second summary.Add then throws, and the catch
                    // below logs it.
                    var index = docReview.IndexOf(doc);

                    // Each task is awaited before the next starts, so summary is written by one
                    // task at a time and entries are added in docReview order.
                    await Task.Run(() =>
                    {
                        try
                        {
                            var ret = TypeDocDataXlsx(doc, index);

                            // A null list, returned when TypeDocDataXlsx caught its own
                            // exception, is not stored, so summary.Count leaves that document
                            // out.
                            if (ret.fileNames != null) summary.Add(index, ret.fileNames);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex);
                        }

                        // Reported after the try/catch so the progress value still advances for a
                        // document that failed.
                        progress.Report(index + 1);
                    });

                }
            }

            // Runs even when summary is empty; the writers then produce only headers and zero
            // totals.
            WriteDataToXlsx(summary, modulus, isLandscape);
        }

        private void WriteDataToXlsx(Dictionary<int, List<InventoryRecord>> summary, string modulus, bool isLandscape)
        {
            // The dialog opens in the folder stored in LocalSettings by the last successful
            // choice.
            var folderBrowserDialog = new FolderBrowserDialog
            {
                Description = @"Выбрать папку для сохранения описи документов",
                SelectedPath = QuasaNex.Core.LocalSettings.Instance.FolderPath
            };

            // Cancelling ends here with a message: no file is written and the stored folder is
            // left as it was.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                MessageBox.Show("Операция отменена пользователем", "Сообщение");

                return;
            }

            // The file name gets the current date and time, so runs in different seconds write
            // different files into the same folder.
            var path = Path.Combine(folderBrowserDialog.SelectedPath, "Опись документов " + DateTime.Now.ToString("ddMMyyyy hhmmss") + ".xlsx");


            if (!isLandscape)
            {
                CreatePortraitBook(summary, modulus, path);
            }
            else
            {
                CreateLandscapeBook(summary, modulus, path);
            }

            // Stored after the writer returns; both writers catch their own exceptions, so the
            // folder is remembered even if writing failed.
            QuasaNex.Core.LocalSettings.Instance.FolderPath = folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Writes a title row, a header row, one row per document across columns A to Q, a blank
        /// row and a totals block, all into the first worksheet part.
        /// </summary>
        private void CreateLandscapeBook(Dictionary<int, List<InventoryRecord>> summary, string modulus, string path)
        {
            try
            {
                // The using block disposes the document after saving and after the Explorer
                // prompt.
                using (SpreadsheetDocument document = OpenXmlWorkbook.CreateWorkbook(path, "v1"))
                {
                    var wb = document.WorkbookPart ?? document.AddWorkbookPart();
                    var headRow = 0;
                    // Maps column letters to header texts. For B through H the header text is also
                    // the Act looked up in each document's records, so these strings must match
                    // the Act values written by TypeDocDataXlsx; if one does not match, that
                    // column stays empty.
                    Dictionary<string, string> colAndVal = new Dictionary<string, string>
                    {
                        {"A","№ п/п"},
                        {"B","Документ" },
                        {"C","Источник документа"},
                        {"D","Организация"},
                        {"E","Подразделение"},
                        {"F","Контрагент"},
                        {"G","Количество файлов в составе документа"},
                        {"H","Наличие pdf-печатной формы документа"},
                        {"I","Основной файл документа"},
                        {"J","Отсоединенная подпись"},
                        {"K","Вторая отсоединенная подпись"},
                        {"L","Обогащенная подпись"},
                        {"M","Второй основной файл документа"},
                        {"N","Отсоединенная подпись"},
                        {"O","Вторая отсоединенная подпись"},
                        {"P","Обогащенная подпись"},
                        {"Q","Результат проверки"},
                    };
                    var topRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));
                    var head = $"Опись документов для {modulus} на {DateTime.Now:g}";
                    // Backslashes in the title are replaced with spaces.
                    OpenXmlWorkbook.AppendCell(topRow, "A1", head.Replace('\\', ' '), CellValues.String, 1);

                    headRow++;
                    var headCellParams = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));
                    foreach (var col in colAndVal)
                    {
                        // The cell reference is built from the column letter and the RowIndex of
                        // the row just appended.
                        OpenXmlWorkbook.AppendCell(headCellParams, $"{col.Key}{headCellParams.RowIndex}", col.Value, CellValues.String, 9);
                    }

                    headRow++;

                    var counter = 0;
                    // resultCounter counts documents that have at least one failed check; counter
                    // is recomputed from it after the loop.
                    var resultCounter = 0;

                    // Row numbers in column A come from headRow, not from the dictionary key, so a
                    // document skipped after a failure leaves no gap in the numbering.
                    foreach (var doc in summary)
                    {
                        var wsPartRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                        var optSignHighlite = doc.Value.FirstOrDefault(f => f.Kind == FileKind.SecondFileFirstSign)?.ActObject;
                        var optSignlow = doc.Value.FirstOrDefault(f => f.Kind == FileKind.SecondFileSecondSign)?.ActObject;


                        foreach (var col in colAndVal)
                        {
                            string value = null;

                            switch (col.Key)
                            {
                                case "A":
                                    {
                                        // The first document row has headRow 2, so column A shows
                                        // 1, and each later row shows one more.
                                        value = (headRow - 1).ToString();
                                        break;
                                    }

                                case "B":
                                    {
                                        // B to H take the ActObject of the first record whose Act
                                        // equals the column header. With no such record, for
                                        // example Подразделение when the department was empty, the
                                        // value stays null.
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "C":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "D":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "E":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "F":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "G":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "H":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Act == col.Value)?.ActObject;

                                        break;
                                    }
                                case "I":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.FirstFile && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: ");

                                        break;
                                    }
                                case "J":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.FirstSign && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: ");

                                        break;
                                    }
                                case "K":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.SecondSign && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: ");

                                        break;
                                    }

                                case "L":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.RichFirstSign && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: ");

                                        break;
                                    }
                                case "M":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.SecondFile && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: ");
                                        break;
                                    }
                                case "N":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.SecondFileFirstSign && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: "); break;
                                    }

                                case "O":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.SecondFileSecondSign && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: "); break;
                                    }
                                case "P":
                                    {
                                        value = doc.Value.FirstOrDefault(f => f.Kind == FileKind.RichSecondSign && f.ActObject.Length > 0)?.ActObject.Insert(0, "Корректно: "); break;
                                    }
                                case "Q":
                                    {
                                        // Shows the Result of the first record whose Result is
                                        // non-null and does not start with "Коррект", such as
                                        // "Подписи отсутствуют" or "Невозможно прочитать
                                        // содержимое файла"; otherwise "Корректно". Metadata
                                        // records have a null Result and are ignored.
                                        value = doc.Value.FirstOrDefault(f => f.Result != null && !f.Result.StartsWith("Коррект")) != null ? doc.Value.FirstOrDefault(f => f.Result != null && !f.Result.StartsWith("Коррект")).Result : "Корректно";
                                        break;
                                    }
                                default:
                                    {
                                        value = string.Empty;

                                        break;
                                    }
                            }

                            if (col.Key == "Q")
                            {
                                {
                                    if (doc.Value.FirstOrDefault(f => f.Result != null && f.Result.StartsWith("Коррект")) != null)
                                    {
                                        counter++;
                                    }
                                }
                            }

                            // Only the Q cell of a document with a failed check gets style 10;
                            // every other data cell gets style 8.
                            uint styleIndex = (uint)(col.Key != "Q" || doc.Value.FirstOrDefault(f => f.Result != null && !f.Result.StartsWith("Корр")) == null ? 8 : 10);

                            OpenXmlWorkbook.AppendCell(wsPartRow, $"{col.Key}{wsPartRow.RowIndex}", value, CellValues.String, styleIndex);


                        }

                        headRow++;

                        // Uses the same test as column Q, so a document counts once in
                        // resultCounter however many of its records failed.
                        if (doc.Value.FirstOrDefault(f => f.Result != null && !f.Result.StartsWith("Коррект")) != null)
                        {
                            resultCounter++;
                        }
                    }

                    // Correct documents are all documents in summary minus those with a failed
                    // check; for example, 5 documents with 2 failing give 3.
                    counter = summary.Count - resultCounter;

                    // An empty row separates the document table from the totals block.
                    var blankRowAlias = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                    headRow++;

                    var sumRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                    // Totals rows use style 11 in columns B and C; label-only rows put a single
                    // space in C.
                    OpenXmlWorkbook.AppendCell(sumRow, $"B{sumRow.RowIndex}", "Итого", CellValues.String, 11);

                    OpenXmlWorkbook.AppendCell(sumRow, $"C{sumRow.RowIndex}", " ", CellValues.String, 11);

                    headRow++;

                    var docSumRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                    OpenXmlWorkbook.AppendCell(docSumRow, $"B{docSumRow.RowIndex}", "Всего документов:", CellValues.String, 11);

                    // summary.Count, so documents that failed processing are not included.
                    OpenXmlWorkbook.AppendCell(docSumRow, $"C{docSumRow.RowIndex}", $"{summary.Count()}", CellValues.String, 11);

                    headRow++;

                    var docCkeckSumRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                    OpenXmlWorkbook.AppendCell(docCkeckSumRow, $"B{docCkeckSumRow.RowIndex}", "Из них с результатом", CellValues.String, 11);

                    OpenXmlWorkbook.AppendCell(docCkeckSumRow, $"C{docCkeckSumRow.RowIndex}", " ", CellValues.String, 11);


                    headRow++;

                    var correctSumRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                    OpenXmlWorkbook.AppendCell(correctSumRow, $"B{correctSumRow.RowIndex}", $"Корректно:", CellValues.String, 11);

                    // Equals the number of documents without any failed check, computed above.
                    OpenXmlWorkbook.AppendCell(correctSumRow, $"C{correctSumRow.RowIndex}", $"{counter}", CellValues.String, 11);


                    headRow++;

                    var poorSigns = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(headRow));

                    OpenXmlWorkbook.AppendCell(poorSigns, $"B{poorSigns.RowIndex}", "Подписи отсутствуют и другое:", CellValues.String, 11);

                    // The same resultCounter that drives the red Q cells.
                    OpenXmlWorkbook.AppendCell(poorSigns, $"C{poorSigns.RowIndex}", $"{resultCounter}", CellValues.String, 11);

                    headRow++;

                    // Saved before the prompt so the file already exists when Explorer is asked to
                    // select it.
                    document.Save();

                    if (MessageBox.Show("Формирование описи завершено. Перейти к сформированному файлу?",
                                "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                            DialogResult.Yes)
                    {
                        // The /select argument makes Explorer open the folder with the new file
                        // highlighted; the path is quoted because the file name contains spaces.
                        var argument = "/select, \"" + path + "\"";
                        Process.Start("explorer.exe", argument);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating, filling or saving the workbook, or from starting
                // Explorer, is shown to the user and logged.
                MessageBox.Show(ex.Message, @"Ошибка формирования описи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes a title row, a three-column header, one row per record with its property, value
        /// and check result, and a blank row after each document.
        /// </summary>
        private static void CreatePortraitBook(Dictionary<int, List<InventoryRecord>> summary, string modulus, string path)
        {
            try
            {
                using (SpreadsheetDocument document = OpenXmlWorkbook.CreateWorkbook(path, "v0"))
                {
                    var wb = document.WorkbookPart ?? document.AddWorkbookPart();

                    var cols = new string[] { "A", "B", "C" };

                    int row = 0;

                    // Заголовки

                    {
                        var rowPart = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(row));

                        // The count in the title is the number of entries in summary, so documents
                        // that failed processing are left out.
                        string head = $"Опись документов в количестве {summary.Count} для {modulus}";

                        OpenXmlWorkbook.AppendCell(rowPart, $"A1", head, CellValues.String, 1);

                        row++;

                        var colRowPart = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(row));

                        foreach (var col in cols)
                        {
                            // Header texts for A, B and C, in that order.
                            string colVal = col == "A" ? "Свойство" : col == "B" ? "Значение" : col == "C" ? "Результат проверки" : string.Empty;

                            OpenXmlWorkbook.AppendCell(colRowPart, $"{col}{colRowPart.RowIndex}", colVal, CellValues.String, 9);
                        }

                        row++;
                    }

                    // Документы
                    {

                        foreach (var doc in summary)
                        {
                            // Every record is written in list order, including Маршрут, which the
                            // landscape layout has no column for; Result is empty for metadata
                            // records.
                            foreach (var item in doc.Value)
                            {
                                var rowPart = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(row));

                                foreach (var col in cols)
                                {
                                    // A shows Act, B shows ActObject and C shows Result.
                                    string value = col == "A" ? item.Act : col == "B" ? item.ActObject : col == "C" ? item.Result : string.Empty;

                                    OpenXmlWorkbook.AppendCell(rowPart, $"{col}{rowPart.RowIndex}", value, CellValues.String, 8);
                                }

                                row++;
                            }

                            // Cells with style 0 form the separator row between documents.
                            var blankRow = OpenXmlWorkbook.AppendRow(wb.GetPartsOfType<WorksheetPart>().First(), Convert.ToUInt32(row));

                            foreach (var col in cols)
                            {
                                OpenXmlWorkbook.AppendCell(blankRow, $"{col}{blankRow.RowIndex}", string.Empty, CellValues.String, 0);
                            }

                            row++;
                        }
                    }

                    document.Save();

                    if (MessageBox.Show("Формирование описи завершено. Перейти к сформированному файлу?",
                            "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.Yes)
                    {
                        var argument = "/select, \"" + path + "\"";
                        Process.Start("explorer.exe", argument);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error message is shown to the user and the method returns.
                MessageBox.Show(ex.Message, @"Ошибка формирования описи", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// As async void it cannot be awaited by the caller; the run ends when PreparationInfo
        /// opens the generated file.
        /// </summary>
        public async void MakeHtmlInventory(IProgress<int> progress, List<DocReview> docReview, string modulus)
        {
            // This has to be the first line of MainStrBuilder, because PreparationInfo uses the
            // first line as the page subheading.
            MainStrBuilder.AppendLine($"Организации и периоды дат документов: {modulus}");

            foreach (var doc in docReview)
            {
                // Documents are processed one at a time, so their blocks reach MainStrBuilder in
                // docReview order.
                await Task.Run(() =>
                {
                    try
                    {
                        var countHtmlTags = TypeDocData(doc);
                        MainStrBuilder.AppendLine(countHtmlTags);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }

                    // Reported even when TypeDocData threw; a duplicate entry reports its first
                    // position again.
                    progress.Report(docReview.IndexOf(doc) + 1);
                });
            }

            // Runs once, after all document blocks have been appended.
            PreparationInfo();
        }

        /// <summary>
        /// Builds the records for one document: metadata first, then the file count, the print-form
        /// flag, and for each main file its record, its detached signatures and any enriched
        /// signatures. The counter argument is returned unchanged; on any exception the list is
        /// null, and the caller skips such a document.
        /// </summary>
        private (int targetCounter, List<InventoryRecord> fileNames) TypeDocDataXlsx(DocReview review, int counter)
        {
            try
            {
                var collect = new List<InventoryRecord>();

                // Each Act text here is also a landscape column header, which is how
                // CreateLandscapeBook finds these values.
                collect.Add(new InventoryRecord
                {
                    Act = "Документ",
                    ActObject = review.DocName
                });

                collect.Add(new InventoryRecord
                {
                    Act = "Источник документа",
                    ActObject = review.FlowTypeValue
                });

                // Produces "Name(INN/KPP)", leaving out "/KPP" when OrgKpp is null.
                collect.Add(new InventoryRecord
                {
                    Act = "Организация",
                    ActObject = review.OrgName + @"(" + review.OrgInn + (review.OrgKpp != null ? "/" + review.OrgKpp : string.Empty) + ")"
                });
                // Added only when the department is non-empty, so column E stays empty for
                // documents without one.
                if (!string.IsNullOrEmpty(review.DepartmentName))
                {
                    collect.Add(new InventoryRecord
                    {
                        Act = "Подразделение",
                        ActObject = review.DepartmentName
                    });
                }

                // Uses "Name (INN/KPP)" with a space before the parenthesis, or "Не определен"
                // when the counterparty name is empty.
                collect.Add(new InventoryRecord
                {
                    Act = "Контрагент",
                    ActObject = !string.IsNullOrEmpty(review.CounterName) ?
                    $"{review.CounterName} ({review.CounterInn}{(review.CounterKpp != null ? "/" + review.CounterKpp : string.Empty)})" : "Не определен"
                });

                // Shows "нет" when Direction is empty; the landscape layout has no column for this
                // record.
                collect.Add(new InventoryRecord
                {
                    Act = "Маршрут",
                    ActObject = string.IsNullOrEmpty(review.Direction) ? @"нет" : review.Direction
                });

                // Блок файлов


                List<MediaRow> mediaRows = new MediaFactory().GetMedia(review.DocId);

                // Counts every media row, signatures included, not only main files; zero is
                // replaced by a hint that the document holds only metadata.
                string target = mediaRows.Count() != 0 ? mediaRows.Count().ToString() : "Документ содержит только метаинформацию. Добавьте в состав документа файлы или обновите его из соответствующей системы ЭДО.";


                collect.Add(new InventoryRecord
                {
                    Act = "Количество файлов в составе документа",
                    ActObject = target
                });

                // A print form is detected by the base file name starting with "печат" or "print",
                // ignoring case; for example "docs/Печатная форма.pdf" becomes "Печатная
                // форма.pdf" and matches.
                string[] mediaFileNames = mediaRows.Select(s => s.FileName.Split('/', '\\').LastOrDefault()).Where(w => w.ToLower().StartsWith("печат") || w.ToLower().StartsWith("print")).ToArray();


                collect.Add(new InventoryRecord
                {
                    Act = @"Наличие pdf-печатной формы документа",
                    ActObject = mediaFileNames.Count() > 0 ? @"Да" : @"Нет"
                });


                // metter numbers the main (DocRoot) files in media order: 1 gives FirstFile, 2
                // gives SecondFile, and 3 or more gives OtherFile, which no landscape column
                // reads.
                var metter = 0;
                foreach (var doc in mediaRows.Where(w => w.DocRoot))
                {
                    metter++;

                    string actName = metter == 1 ? "Основной файл документа" : metter == 2 ? "Второй основной файл документа" : "Дополнительный основной файл документа";

                    FileKind kind = metter == 1 ? FileKind.FirstFile : metter == 2 ? FileKind.SecondFile : FileKind.OtherFile;

                    collect.Add(new InventoryRecord
                    {
                        Act = actName,
                        ActObject = doc.FileName.Split('/', '\\').LastOrDefault(),
                        Result = doc.Stream.Length == 0 ? "Невозможно прочитать содержимое файла" : "Корректно",
                        Kind = kind
                    });

                    // Each entry pairs a signature file name with the Id of the main file, which
                    // the enriched-signature lookup needs.
                    var digSignatureNames = new List<(string, long)>();

                    // Every signature-type media row is tested against each main file, so a
                    // signature matching both files is listed under both. ContentType is
                    // lowercased and stripped of leading dots before the lookup, so ".SIG" is
                    // compared as "sig".
                    foreach (var signature in mediaRows.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower().TrimStart('.'))))
                    {
                        if (CryptoHelper.SignMatch(doc.Stream, signature.Stream))
                        {
                            digSignatureNames.Add((signature.FileName.Split('/', '\\').LastOrDefault(), doc.Id));
                        }
                    }

                    // With no matching signature, a single record of kind FirstSign is added whose
                    // Result marks the document as failed in Q and counts it in resultCounter.
                    if (digSignatureNames.Count == 0)
                    {
                        collect.Add(new InventoryRecord
                        {
                            Act = "Отсоединенные подписи",
                            ActObject = "Подписи отсутствуют",
                            Result = "Подписи отсутствуют",
                            Kind = FileKind.FirstSign
                        });
                    }
                    else
                    {
                        int cnt = 0;
                        digSignatureNames.ForEach(fe =>
                        {
                            collect.Add(new InventoryRecord
                            {
                                Act = "Отсоединенная подпись",
                                ActObject = fe.Item1,
                                Result = "Корректно",
                                Kind = metter == 1 ? cnt == 0 ? FileKind.FirstSign : FileKind.SecondSign : metter == 2 ? cnt == 0 ? FileKind.SecondFileFirstSign : FileKind.SecondFileSecondSign : FileKind.OtherSign
                            });

                            // The lookup key is the document id plus the main file id, so every
                            // signature of the same main file resolves to the same CryptoPro id.
                            if (review.HasRichedData)
                            {
                                CryptoProArchFactory crypt = new CryptoProArchFactory();

                                Guid cid = crypt.GetCryptoProIdFromDb(review.DocId, fe.Item2);

                                (string fileName, byte[] data) = crypt.FetchCpArchSigns(cid).LastOrDefault();

                                // Only the last entry from FetchCpArchSigns is used; an empty
                                // result gives a default pair whose data is null, and then no
                                // record is added.
                                if (data != null)
                                {
                                    collect.Add(new InventoryRecord
                                    {
                                        Act = "Обогащенная подпись",
                                        ActObject = fe.Item1 + ".cadesa.sgn",
                                        Result = "Корректно",
                                        Kind = metter == 1 ? FileKind.RichFirstSign : metter == 2 ? FileKind.RichSecondSign : FileKind.OtherSign
                                    });

                                }
                            }

                            // Advancing cnt gives the second and later matches the "second
                            // signature" kinds.
                            cnt++;
                        });
                    }
                }

                return (counter, collect);
            }
            catch (Exception ex)
            {
                // Only the message is logged; returning a null list tells MakeXslxInventory to
                // leave this document out.
                _logger.Error(ex.Message);

                return (counter, null);
            }
        }

        /// <summary>
        /// Builds the plain-text block for one document; the block opens with a "---" line, which
        /// PreparationInfo uses to start a new table.
        /// </summary>
        private string TypeDocData(DocReview review)
        {
            var strBuilder = new StringBuilder();

            // "---" is followed by a bare "\n", so after Split('\n') the marker line is exactly
            // "---". Department is shown whenever it is not null, and the counterparty line is
            // written even when its name is empty.
            var head = "---\n" +
                $"Сведения о документе {review.DocName}\n" +
                $"Источник документа: {review.FlowTypeValue}\n" +
                $"Организация: {review.OrgName}({review.OrgInn}{(review.OrgKpp != null ? "/" + review.OrgKpp : string.Empty)})" +
                $"{(review.DepartmentName != null ? ", Подразделение: " + review.DepartmentName : string.Empty)}" +
                $"\nКонтрагент: {review.CounterName}({review.CounterInn}{(review.CounterKpp != null ? "/" + review.CounterKpp : string.Empty)})\nМаршрут: {(string.IsNullOrEmpty(review.Direction) ? "нет" : review.Direction)}\n";

            strBuilder.AppendLine(head);

            // Блок файлов

            List<MediaRow> mediaRows = new MediaFactory().GetMedia(review.DocId);

            // A document without files gets the hint text and no file section.
            if (mediaRows.Count() == 0)
            {
                return strBuilder.AppendLine("Документ содержит только метаинформацию. Добавьте в состав документа файлы или обновите его из соответствующей системы ЭДО.\n").ToString();
            }
            else
            {
                strBuilder.AppendLine($"В документе содержится {mediaRows.Count()} файлов.");
            }

            var metter = 0;
            foreach (var doc in mediaRows.Where(w => w.DocRoot))
            {
                metter++;

                string mainFileName = (metter == 1 ? "Основной файл документа: " : metter == 2 ? "Второй основной файл документа: " : "Дополнительный основной файл документа: ");

                // Here the full stored FileName is written, not just the base name used in the
                // workbook.
                strBuilder.AppendLine(mainFileName + doc.FileName);

                var digSignatureNames = new List<string>();

                foreach (var signature in mediaRows.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower().TrimStart('.'))))
                {
                    if (CryptoHelper.SignMatch(doc.Stream, signature.Stream))
                    {
                        digSignatureNames.Add(signature.FileName);
                    }
                }

                // For an unreadable main file the signature search result is not printed.
                if (doc.Stream.Length == 0)
                {
                    strBuilder.AppendLine("Невозможно прочитать содержимое файла.");
                }
                else
                {
                    // Chooses plural, singular or "not signed" wording by the number of matched
                    // signatures: more than one, exactly one, or zero.
                    strBuilder.AppendLine(digSignatureNames.Count > 1 ? "Файл подписан отсоединенными подписями:" : digSignatureNames.Count == 1 ? "Файл подписан отсоединенной подписью:" : "Файл не подписан.");

                    digSignatureNames.ForEach(fe =>
                    {
                        strBuilder.AppendLine(fe);
                    });
                }
            }

            // An empty line ends the document's block.
            strBuilder.AppendLine(string.Empty);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Turns the accumulated MainStrBuilder text into an HTML page with inlined Bootstrap
        /// styles, writes it to the temp folder and opens it.
        /// </summary>
        private void PreparationInfo()
        {
            var content = MainStrBuilder.ToString().Split('\n');

            // The stylesheet is read from Statistics\css under the current directory;
            // File.ReadAllText throws if it is missing.
            var style = File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Statistics\\css\\bootstrap.min.css"));

            var strBuilder = new StringBuilder($@"
                <style>{style}</style>
                <h4 style=""margin-left: 10px;"">Опись документов. Время составления: {DateTime.Now.ToString("f")}</h4>
                <h5 style=""margin-left: 10px;"">{WebUtility.HtmlEncode(content.FirstOrDefault())}</h5>
                
                
                ");

            if (content.Count() > 0)
            {
                strBuilder.AppendLine(@"<thead  text-align: center; >
                    <th></th>
                </thead>");

                for (int i = 1; i < content.Count(); i++)
                {
                    if (content[i] == "---")
                    {
                        strBuilder.AppendLine(@"<table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">");
                    }
                    else
                    {
                        strBuilder.AppendLine("<tr><td style=\"font-weight: bold;\">" + WebUtility.HtmlEncode(content[i]) + "</td>");
                    }
                }

                if (strBuilder == null || strBuilder.Length == 0)
                {
                    return;
                }

                // The file name holds only the date, so a later run on the same day overwrites the
                // file, as File.WriteAllText replaces existing content.
                string path = Path.Combine(Path.GetTempPath(), "опись документов " + DateTime.Now.ToString("dd.MM.yyyy") + ".html");

                File.WriteAllText(path, strBuilder.ToString());

                // The HTML file path is passed to Process.Start to open it.
                Process.Start(path);
            }
        }
    }
}
