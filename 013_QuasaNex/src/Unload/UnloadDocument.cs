/*
 * Writes one document's media files into its own subfolder under a target directory, using data
 * loaded through DocFlowFactory. The Folder property is shared state: SetDirectory sets it, or
 * UnloadOneDocument sets it from its optional path, and it must be set before an unload runs.
 * Every resolved folder and file path goes through IsInsideFolder, and any path that resolves
 * outside its parent is rejected. Errors are logged and reported as false.
 */
using System;
using System.IO;
using NLog;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Domain.Items.DocFlow;

namespace QuasaNex.Unload
{
    public class UnloadDocument
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays null until SetDirectory or a non-null path argument sets it, and UnloadOneDocument
        /// uses it without a null check.
        /// </summary>
        private DirectoryInfo Folder { get; set; }

        public bool SetDirectory(string path)
        {
            try
            {
                // The DirectoryInfo constructor does not need the directory to exist; it throws
                // only for malformed paths, which are logged here.
                Folder = new DirectoryInfo(path);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return false;
            }
        }

        public bool UnloadOneDocument(long docId, string path = null)
        {
            if (path != null)
            {
                // A given path replaces the folder for this call and for every later call.
                Folder = new DirectoryInfo(path);
            }
            var fac = new DocFlowFactory();

            UploadData uploadData = fac.GetUnloadData(docId);
            // GetFullPath collapses ".." segments, so a DocName of "..\x" under C:\out becomes
            // C:\x and fails the check below.
            string path1 = Path.GetFullPath(Path.Combine(Folder.FullName, uploadData.DocName));
            if (!IsInsideFolder(Folder.FullName, path1))
            {
                _logger.Error($"Document folder name is outside of target folder: {uploadData.DocName}");
                return false;
            }
            // This step sits outside the try, so an exception from creating the directory reaches
            // the caller.
            if (!Directory.Exists(path1))
            {
                Directory.CreateDirectory(path1);
            }

            foreach (var media in uploadData.MediaList)
            {
                try
                {
                    var target = Path.GetFullPath(Path.Combine(path1, media.FileName));
                    // One bad file name stops the whole export, and files already written stay on
                    // disk.
                    if (!IsInsideFolder(path1, target))
                    {
                        _logger.Error($"Document file name is outside of document folder: {media.FileName}");
                        return false;
                    }
                    // The \\?\ prefix makes Windows take the path as an extended-length path,
                    // which is allowed past the usual MAX_PATH limit.
                    var pa = "\\\\?\\" + target;

                    // Media with a null Stream are skipped without a log entry.
                    if (media.Stream != null) File.WriteAllBytes(pa, media.Stream);
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                    return false;
                }
            }

            return true;
        }

        private static bool IsInsideFolder(string baseDir, string candidate)
        {
            // The trailing separator keeps the sibling C:\output\a from matching the base C:\out,
            // and the comparison ignores case.
            var root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(candidate).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
