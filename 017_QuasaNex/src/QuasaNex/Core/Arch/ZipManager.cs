using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace QuasaNex.Core.Arch
{
    public static class ZipManager
    {
        /// <summary>
        /// Every file of a zip archive held in memory (folder entries skipped), with its path
        /// inside the archive.
        /// </summary>
        public static List<ZipStruct> ExtractArchiveInMemory(byte[] archive)
        {
            var result = new List<ZipStruct>();
            using (var zip = new ZipArchive(new MemoryStream(archive), ZipArchiveMode.Read))
            {
                foreach (var entry in zip.Entries.Where(e => !string.IsNullOrEmpty(e.Name)))
                {
                    using (var stream = entry.Open())
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        result.Add(new ZipStruct { Name = entry.Name, FullName = entry.FullName, Bytes = ms.ToArray() });
                    }
                }
            }

            return result;
        }
    }
}
