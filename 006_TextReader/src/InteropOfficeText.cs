/*
 * Reads legacy Word and Excel files by automating installed Office through COM Interop, and
 * converts folders of .doc files to .docx. ReadWordText and ReadExcelText each start their own
 * Office instance and open the source read-only (the FileInfo path, or a temporary copy of Bytes).
 * They collect the text, then close and quit; on failure they log, close what was opened and
 * return empty or partial text. The casts to Word._Document and Word._Application select the Close
 * and Quit methods, which share names with events on the plain interfaces.
 */
using System;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace TextReader
{
    public class InteropOfficeText : ExtractTextAbstract
    {
        public InteropOfficeText(object innerInfo) : base(innerInfo)
        {
        }

        /// <summary>
        /// Открыть и прочитать содержимое Word-файла, используя метод Interop.
        /// </summary>
        public string ReadWordText()
        {
            Word.Application wordObject = null;
            Word.Document wdDocument = null;
            try
            {
                wordObject = new Word.Application();
                wdDocument = new Word.Document();


                // The copy is made before the path is chosen. A long-path FileInfo, which also
                // carries Bytes, therefore gets a temp copy that goes unused and is deleted
                // afterwards.
                string tmpFile = CreateTmpFile();

                object filename = this.ThatFile != null ? ThatFile.FullName : tmpFile;
                object missingValue = Type.Missing;
                object readOnly = true;
                object isVisible = false;
                object openAndRepair = false;
                object file = filename;

                // Opens the file read-only, invisible and without repair. Every other optional COM
                // parameter gets Type.Missing by reference, as the Word interop signature
                // requires.
                wdDocument = wordObject.Documents.Open(ref file, ref missingValue, ref readOnly,
                            ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref isVisible,
                            ref openAndRepair, ref missingValue, ref missingValue, ref missingValue);

                // Content.Text is the main story text only, with paragraph ends marked by carriage
                // returns.
                string str_temp = wdDocument.Content.Text;

                ((Word._Document)wdDocument).Close(ref missingValue, ref missingValue, ref missingValue);
                ((Word._Application)wordObject).Quit(ref missingValue, ref missingValue, ref missingValue);
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
                return str_temp;
            }
            catch (Exception ex)
            {
                // Close and Quit here keep a failed read from leaving a hidden Word instance
                // running.
                _logger.Error(ex);
                object missingValue = Type.Missing;
                if (wdDocument != null)
                {
                    ((Word._Document)wdDocument).Close(ref missingValue, ref missingValue, ref missingValue);
                }
                if (wordObject != null)
                {
                    ((Word._Application)wordObject).Quit(ref missingValue, ref missingValue, ref missingValue);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Открыть и прочитать содержимое Excel-файла, используя метод Interop.
        /// </summary>
        public string ReadExcelText()
        {
            string excelSrt = string.Empty;
            //Создать COM-объект Excel
            Excel.Application excelApp = null;
            Excel._Workbook workBook = null;
            try
            {
                string tmpFile = CreateTmpFile();

                string Path = this.ThatFile != null ? ThatFile.FullName : tmpFile;

                excelApp = new Excel.Application();
                // Suppresses Excel dialogs, such as prompts on close, that would block an
                // invisible automation instance.
                excelApp.DisplayAlerts = false;

                //Получить коллекцию Workbook
                workBook = excelApp.Workbooks.Open(Path, false, true);
                foreach (Excel.Worksheet worksheet in workBook.Worksheets) //Перебор рабочих листов в книге
                {
                    Excel.Range range = worksheet.UsedRange;  //Получить коллекцию ячеек
                    // Value2 fetches the whole used range in one COM call as raw values, without
                    // number formatting. A multi-cell range comes back as a 1-based object[,]. A
                    // single cell comes back as a scalar that the branch below appends directly,
                    // and an empty sheet gives null, which Convert.ToString turns into an empty
                    // string.
                    object value2 = range.Value2;
                    object[,] datas = value2 as object[,];
                    if (datas == null)
                    {
                        excelSrt += Convert.ToString(value2) + " ";
                        continue;
                    }
                    int num_row = range.Rows.Count;
                    int num_column = range.Columns.Count;
                    // Indices start at 1 because the array Excel returns is 1-based. A 2 by 2
                    // range holding 1, x, empty, 3 yields "1 x  3 ": an empty cell still adds its
                    // separator.
                    for (int i = 1; i <= num_row; i++)
                    {
                        for (int j = 1; j <= num_column; j++)
                        {
                            excelSrt += Convert.ToString(datas[i, j]) + " ";
                        }
                    }
                }
                if (workBook != null)
                {
                    // The workbook was opened read-only, so closing it with default arguments
                    // cannot overwrite the source.
                    workBook.Close(Type.Missing, Type.Missing, Type.Missing);
                }
                if (excelApp != null)
                {
                    excelApp.Quit();
                }

                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // On failure the workbook is closed with SaveChanges false and Excel is quit, and
                // the text gathered from earlier sheets is still returned.
                if (workBook != null)
                {
                    workBook.Close(false, Type.Missing, Type.Missing);
                }
                if (excelApp != null)
                {
                    excelApp.Quit();
                }
            }
            return excelSrt;
        }
        /// <summary>
        /// Batch-converts every .doc under folder and its subfolders to .docx beside the original,
        /// using one Word instance for all files. The finally block quits Word even when one file
        /// fails, which also stops the loop.
        /// </summary>
        public void ConvertToWordXml(string folder)
        {
            Word._Application app = new Word.Application();

            //Другой интересный вид формата является WdFormat XML документ
            Word.WdSaveFormat format = Word.WdSaveFormat.wdFormatXMLDocument;

            DirectoryInfo dirInfo = new DirectoryInfo(folder);
            try
            {
                foreach (FileInfo fileInfo in dirInfo.GetFiles("*.doc", SearchOption.AllDirectories))
                {
                    // Needed because the Windows pattern "*.doc" also matches longer extensions
                    // such as .docx; this keeps only exact .doc files.
                    if (fileInfo.Extension.ToLower() == ".doc")
                    {
                        string FileName = fileInfo.FullName;
                        // The whole path is lower-cased before ".doc" becomes ".docx", so
                        // C:\Data\Report.DOC is saved as c:\data\report.docx.
                        string outFileName = fileInfo.FullName.ToLower().Replace(".doc", ".docx");

                        object missingValue = Type.Missing;

                        object file = FileName;
                        //通过文档对象打开文档
                        Word._Document document = app.Documents.Open(ref file, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue);

                        // Converts the opened document to the current Word file format before
                        // saving.
                        document.Convert();

                        //A document / wordPad转化格式

                        object outFile = outFileName;
                        object saveFormat = format;
                        // wdFormatXMLDocument is the Open XML .docx format, matching the new
                        // extension.
                        document.SaveAs(ref outFile, ref saveFormat, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                            ref missingValue, ref missingValue, ref missingValue, ref missingValue);
                        object savechanges = missingValue;
                        // Each document is closed after saving, so only one is open at a time.
                        document.Close(ref savechanges, ref missingValue, ref missingValue);
                    }
                }
            }
            finally
            {
                //结束Word进程
                // Documents left open by a failure are closed unsaved.
                object doNotSaveChanges = false;
                object quitMissing = Type.Missing;
                app.Quit(ref doNotSaveChanges, ref quitMissing, ref quitMissing);
                app = null;
            }
        }
    }
}
