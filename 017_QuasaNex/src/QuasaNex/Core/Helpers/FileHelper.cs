/*
 * Reads and hashes files, and classifies exchange-document XML files by name. GetAllBytes loads a
 * whole file, and the two ComputeHash overloads run a caller-supplied SHA256 over a file or a byte
 * array. IsUpd, IsB2g and IsTitPok look only at the last backslash-separated segment of a path,
 * checking its prefix and an xml extension.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace QuasaNex.Core.Helpers
{
    public class FileHelper
    {
        public static byte[] GetAllBytes(string path)
        {
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    byte[] bytes = new byte[fs.Length];
                    int bytesToRead = (int)fs.Length;
                    int bytesRead = 0;
                    // Read may return fewer bytes than asked for, so the loop advances the offset
                    // until the file's length is read; a zero return means end of file and leaves
                    // the rest of the array zero.
                    while (bytesToRead > 0)
                    {
                        int n = fs.Read(bytes, bytesRead, bytesToRead);
                        if (n == 0) { break; }
                        bytesRead += n; bytesToRead -= n;
                    }
                    bytesToRead = bytes.Length;
                    return bytes;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static byte[] ComputeHash(FileInfo fi, SHA256 sha256)
        {
            byte[] result;
            try
            {
                // FileShare.Read lets other readers keep the file open meanwhile; resetting the
                // position makes the hash cover the stream from its first byte.
                using (var stream = fi.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    stream.Position = 0;
                    result = sha256.ComputeHash(stream);
                }
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (UnauthorizedAccessException e)
            {
                throw e;
            }
            return result;
        }

        public static byte[] ComputeHash(byte[] bytes, SHA256 sha256)
        {
            try
            {
                return sha256.ComputeHash(bytes);
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (UnauthorizedAccessException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// признак является ли путь одним из двух возможных УПД
        /// </summary>
        /// <param name="path"></param>
        /// <param name="titPok"></param>
        /// <returns></returns>
        public static bool IsUpd(string path, bool titPok = false)//титулка тоже УПД человеки плакалИ но согласились
        {
            bool isUpd_UIFD = false;
            // Only backslash separates folders, so a path written with forward slashes is treated
            // as one name.
            string[] splt = path.Split('\\');
            // Расширение файла – только XML.
            // Имя начинается с «ON_NSCHFDOPPR» или «ON_NKORSCHFDOPPR».
            string[] ext = splt.LastOrDefault().Split('.');
            string slashlast = splt.LastOrDefault();
            // The prefix check is case-sensitive while the extension check ignores case:
            // ON_NSCHFDOPPR_1.XML is accepted, on_nschfdoppr_1.xml is not.
            isUpd_UIFD = ((slashlast.StartsWith("ON_NSCHFDOPPR") || slashlast.StartsWith("ON_NKORSCHFDOPPR")) && ext.LastOrDefault()?.ToLower() == "xml");

            if (titPok)
            {
                // With titPok set, names starting with ON_NSCHFDOPPOK or ON_NKORSCHFDOPPOK in any
                // case are also accepted, the same test IsTitPok makes.
                if (splt.LastOrDefault() != null && splt.LastOrDefault().ToUpper().EndsWith(".XML") &&
                (splt.LastOrDefault().ToUpper().StartsWith("ON_NSCHFDOPPOK") ||
                    splt.LastOrDefault().ToUpper().StartsWith("ON_NKORSCHFDOPPOK")))
                {
                    isUpd_UIFD = true;
                }
            }

            return isUpd_UIFD;
        }

        public static bool IsB2g(string path)
        {
            string[] splt = path.Split('\\');
            string[] ext = splt.LastOrDefault().Split('.');
            string slashlast = splt.LastOrDefault();

            // Returns true only when the name starts with one of these prefixes and ends in an xml
            // extension of any case; the prefixes themselves must match case exactly.
            if (new string[] { "NO_NDS_", "NO_NDS.8_", "NO_NDS.81_", "NO_NDS.9_", "NO_NDS.91_", "NO_NDS.10_", "NO_NDS.11_", "NO_NDS.12_", "ПФР_", "NO_NDFL6.2_", "NO_RASCHSV_", "NO_PERSSVFL_", "UT_UVISCHSUMNAL" }.Any(name => slashlast.StartsWith(name)))
                return (ext.LastOrDefault()?.ToLower() == "xml");
            return false;
        }

        public static bool IsTitPok(string path)
        {
            bool isUpd_UIFD = false;
            string[] splt = path.Split('\\');
            if (splt.LastOrDefault() != null && splt.LastOrDefault().ToUpper().EndsWith(".XML") &&
                (splt.LastOrDefault().ToUpper().StartsWith("ON_NSCHFDOPPOK") ||
                 splt.LastOrDefault().ToUpper().StartsWith("ON_NKORSCHFDOPPOK")))
            {
                isUpd_UIFD = true;
            }

            return isUpd_UIFD;
        }

    }
}
