/*
 * Opens a zip file read-only and returns its entries, decoding entry names with the given
 * encoding. The file stream and archive are left open so the returned entries stay readable.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace QuasaNex.Core.Arch
{
    public class Zipper
    {
        public static ReadOnlyCollection<ZipArchiveEntry> GetEntries(FileInfo fileInfo, Encoding encoding)
        {
            var fs = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read);

            return new ZipArchive(fs, ZipArchiveMode.Read, false, encoding).Entries;
        }
    }
}
