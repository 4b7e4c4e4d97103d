using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig;

namespace TextReader
{
    public partial class PdfImageText
    {
        /// <summary>
        /// For calls that only check the OCR engine (CheckOcr) and need no source.
        /// </summary>
        public PdfImageText() : base(null)
        {
        }

        /// <summary>
        /// Извлечь изображения страниц PDF (сканы) во временные файлы для распознавания.
        /// </summary>
        /// <param name="pdfFile">PDF-файл</param>
        /// <returns>Пути файлов изображений; удаляет вызывающий.</returns>
        string[] ExtractJpeg(string pdfFile)
        {
            var files = new List<string>();
            using (var pdf = PdfDocument.Open(pdfFile))
            {
                foreach (var page in pdf.GetPages())
                {
                    foreach (var image in page.GetImages())
                    {
                        // A JPEG (DCTDecode) image is stored whole; any other is decoded to PNG.
                        byte[] bytes = image.RawBytes.ToArray();
                        string ext = ".jpg";
                        if (bytes.Length < 2 || bytes[0] != 0xFF || bytes[1] != 0xD8)
                        {
                            if (!image.TryGetPng(out bytes))
                                continue;
                            ext = ".png";
                        }
                        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
                        File.WriteAllBytes(file, bytes);
                        files.Add(file);
                    }
                }
            }
            return files.ToArray();
        }
    }
}
