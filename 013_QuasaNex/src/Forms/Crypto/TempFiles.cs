using System.IO;

namespace QuasaNex.Forms.Crypto
{
    /// <summary>
    /// Working folders under the user's temp folder through which files are handed to CryptoARM and its
    /// results come back.
    /// </summary>
    internal static class TempFiles
    {
        /// <summary>Removes what an earlier run left in the named folder.</summary>
        public static void ClearDirs(string name)
        {
            var dir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), name));
            if (!dir.Exists) return;
            foreach (var file in dir.GetFiles()) try { file.Delete(); } catch (IOException) { }
            foreach (var sub in dir.GetDirectories()) try { sub.Delete(true); } catch (IOException) { }
        }

        /// <summary>The full path of the named folder, created when missing (emptied first when clear is set).</summary>
        public static string PrepareWorkingDir(string name, bool clear)
        {
            if (clear) ClearDirs(name);
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
        }
    }
}
