/*
 * Holds shared helpers for choosing an extractor: the image extensions that InnerTextClass sends
 * to OCR, and a check that decides whether a file of unknown type is plain text by scanning its
 * characters.
 */
using System.Collections.Generic;
using System.IO;

namespace TextReader
{
    public class Auxiliary
    {
        Dictionary<string, string> ExtentDictionary = new Dictionary<string, string>() {
            { ".docx", "Документ Microsoft Word (.docx)" },
            { "", "" } };
        public static string[] BitmapExtention = new[] { "bmp", "png", "tif", "tiff", "jpg", "jpeg" };
        public static bool IsTextFile(object source)
        {
            // A source that is not a FileInfo, such as a byte array, is never treated as text.
            if (!(source is System.IO.FileInfo info))
            {
                return false;
            }

            using (StreamReader sr = new StreamReader(info.FullName))
            {
                int tmp;
                while ((tmp = sr.Read()) != -1)
                {
                    // Rejects on the first character coded 1–7 or 14–25. NUL, codes 8–13 (tab,
                    // line feed and carriage return among them) and codes 26 upward pass, so an
                    // empty file counts as text.
                    if ((tmp > Chars.NUL && tmp < Chars.BS) || (tmp > Chars.CR && tmp < Chars.SUB))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        public static class Chars
        {
            public static char NUL = (char)0x0000;
            public static char BS = (char)0x0008;
            public static char CR = (char)0x000D;
            public static char SUB = (char)0x001A;
        }
    }
}
