/*
 * Gets text from PDFs and images. GetPdfText first asks pdftotext for the selectable text layer.
 * When that yields almost nothing, it turns the PDF into image files through ExtractJpeg and runs
 * Tesseract OCR with the Russian model on each one. ReadOcr handles single images, RereadByOcr
 * forces OCR on byte input, and CheckOcr runs a quick OCR test. Temporary copies and extracted
 * images are deleted after use, and most failures are logged and turned into empty or partial
 * text.
 */
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Tesseract;

namespace TextReader
{
    public partial class PdfImageText : ExtractTextAbstract
    {
        public PdfImageText(object innerInfo) : base(innerInfo)
        {
        }

        /// <summary>
        /// Получить текст из Pdf
        /// </summary>
        public string GetPdfText()
        {
            string text = string.Empty;
            Stream _stream = null;
            string tmpFile = String.Empty;
            string[] pngs = new string[] { };
            try
            {
                if (ThatFile != null)
                    _stream = ThatFile.OpenRead();
                else
                {
                    _stream = new MemoryStream(Bytes);
                }

                text = this.ReadByP2Xpdf();
                // Fewer than 10 characters counts as no text layer, for example output made only
                // of page-break characters. OCR output is then appended to that short string.
                if (string.IsNullOrEmpty(text) || text.Length < 10)
                {
                    // Here ThatFile takes precedence, whereas ReadByP2Xpdf prefers Bytes. Byte
                    // input is first written to a temp file because image extraction takes a path.
                    if (ThatFile != null)
                        pngs = ExtractJpeg(ThatFile.FullName);
                    else if (Bytes != null)
                    {
                        tmpFile = CreateTmpFile();
                        pngs = ExtractJpeg(tmpFile);
                    }
                    foreach (var imPath in pngs)
                    {
                        text += this.ReadOcr(imPath);
                    }

                    try
                    {
                        // Deleting the extracted images has its own catch, so a locked file does
                        // not discard text already recognised.
                        pngs.ToList().ForEach(p => System.IO.File.Delete(p));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex);
                return text;
            }
            finally
            {
                if (_stream != null)
                {
                    _stream.Dispose();
                }
            }
            return text;
        }

        /// <summary>
        /// Извлечь текст из Jpeg
        /// </summary>
        /// <param name="file">Ссылка на файл Image. Если null - используется текущий, заданный конструктором.</param>
        /// <returns>Текст</returns>
        public string ReadOcr(string file = null)
        {
            //https://github.com/tesseract-ocr/tessdata_fast
            string text = string.Empty;
            try
            {
                // The tessdata folder is resolved against the process's current directory. A new
                // engine is built on every call, so OCR of a many-page PDF loads the model once
                // per page.
                using (var ocrEngine = new TesseractEngine(@"./tessdata", "rus", EngineMode.Default))
                {
                    // A temp copy of Bytes is written on every call, even when file is given. It
                    // is used only when neither file nor ThatFile supplies a path, and it is
                    // deleted afterwards.
                    string tmpfile = CreateTmpFile();

                    string file1 = file ?? this.ThatFile?.FullName;
                    string ocrPath = string.IsNullOrEmpty(file1) ? tmpfile : file1;

                    using (var ocrImage = Pix.LoadFromFile(ocrPath))
                    {
                        using (var page = ocrEngine.Process(ocrImage))
                        {
                            text = page.GetText();
                        }
                    }

                    if (File.Exists(tmpfile))
                    {
                        File.Delete(tmpfile);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex);
                return string.Empty;
            }

            return text;
        }

        /// <summary>
        /// Принудительное открытие файла как картинка и распознавание текста.
        /// </summary>
        public string RereadByOcr(bool isPdf)
        {
            string text = string.Empty;
            // Only byte input is handled; an instance built from a FileInfo alone gets an empty
            // string. For a PDF the temp copy is split into images; otherwise the temp copy itself
            // is read as one image.
            if (Bytes != null)
            {
                string tmpfile = CreateTmpFile();
                string[] pngs = isPdf ? ExtractJpeg(tmpfile) : new[] { tmpfile };

                foreach (var imPath in pngs)
                {
                    text += this.ReadOcr(imPath);
                }

                try
                {
                    // For non-PDF input the image list is the temp file itself, so the second
                    // delete finds nothing to remove, which File.Delete allows.
                    pngs.ToList().ForEach(p => System.IO.File.Delete(p));
                    File.Delete(tmpfile);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
            }
            return text;
        }

        /// <summary>
        /// Извлечение текста из файла, только если это выделяемый текст, обычный или перевернутый.
        /// </summary>
        /// <remarks>
        /// \continue: Под этим кодом требуется библиотека pdftotext.exe, подробнее см. B2Xpdf.
        /// </remarks>
        public string ReadByP2Xpdf()
        {
            string text = string.Empty;
            // Byte input is copied to a temp file, and pdftotext writes to that name plus ".txt".
            // B2Xpdf deletes the output, and the finally here deletes the copy.
            if (Bytes != null)
            {
                //pdftotext.exe читает только те файлы, которые имеют выделяемый текст. Обычный или перевернутый. 
                var tmp1 = CreateTmpFile();
                string outFile = tmp1 + ".txt";
                try
                {
                    text = B2Xpdf.ExtractTextFromFile(tmp1, outFile, null);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
                finally
                { File.Delete(tmp1); }
            }
            else
            {
                //Когда dll в subprocess убивается, присутствует ошибка Access denied для *.txt. 
                //Чтобы решить эту проблему, пожалуйста, укажите свойство StartInfo.WorkingDirectory.
                try
                {
                    // For a file, the output goes beside it under the same name with ".txt"
                    // appended, e.g. scan.pdf.txt, and is removed after reading. Exceptions from
                    // B2Xpdf, including the Win32Exception when pdftotext cannot start, are logged
                    // and give empty text.
                    text = B2Xpdf.ExtractTextFromFile(ThatFile.FullName, ThatFile.FullName + ".txt", null);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
            }
            return text;
        }

        public bool CheckOcr()
        {
            try
            {
                // Runs recognition on Проверка.jpg beside the assembly and treats an empty
                // result as a failure.
                string file = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Проверка.jpg");
                return !string.IsNullOrEmpty(ReadOcr(file));
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }
    }
}
