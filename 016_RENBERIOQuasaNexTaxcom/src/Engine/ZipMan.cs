/*
 * Reads a zip container, given either as a file path or as an open stream, and exposes its files
 * as in-memory streams keyed by name. Each access to Files opens the archive and extracts every
 * entry again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
namespace RENBERIO.QuasaNex.Taxcom.Engine {
    public class ZipMan {
        private readonly string zipFile;
        private readonly string unzipDir;
        private readonly string caption;
        private readonly Stream streamZip;
        /// <summary>
        /// Set only by the path constructor, to the unzip folder combined with the zip's name
        /// without extension. It stays null for stream-based instances.
        /// </summary>
        public readonly string unArchiveDir;

        public ZipMan(string zipFile, string unZipDir) {
            streamZip = null;
            this.zipFile = zipFile;
            unzipDir = unZipDir;
            caption = Path.GetFileNameWithoutExtension(zipFile);
            unArchiveDir = Path.Combine(unzipDir, caption);
        }
        public ZipMan(Stream streamZip) {
            this.streamZip = streamZip;
            zipFile = string.Empty;
            unzipDir = string.Empty;
            caption = string.Empty;
        }
        public Dictionary<string, Stream> Files {
            get { return extractToMemory(); }
        }

        /// <summary>
        /// Copies each entry to a MemoryStream rewound to position 0. Disposing the archive also
        /// disposes streamZip, so a stream-based instance can be extracted once. Example: entries
        /// a/x.xml, b/x.xml and c/y.xml give the keys a/x.xml, b/x.xml and y.xml.
        /// </summary>
        private Dictionary<string, Stream> extractToMemory() {
            Dictionary<string, Stream> retVal = null;
            using (ZipArchive archive = streamZip != null ? new ZipArchive(streamZip) : ZipFile.Open(zipFile, ZipArchiveMode.Read)) {
                // Folder entries are skipped; a file name found in more than one folder is keyed by
                // its full path.
                List<ZipArchiveEntry> entries = archive.Entries.Where(E => E.Name.Length > 0).ToList();
                HashSet<string> repeated = new HashSet<string>(entries.GroupBy(E => E.Name).Where(G => G.Count() > 1).Select(G => G.Key));
                retVal = entries.ToDictionary(E => repeated.Contains(E.Name) ? E.FullName : E.Name, E => {
                    Stream strm = new MemoryStream();
                    E.Open().CopyTo(strm);
                    strm.Position = 0;
                    return strm;
                });
            }
            return retVal;
        }
    }
}
