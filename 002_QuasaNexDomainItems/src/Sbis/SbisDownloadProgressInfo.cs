/*
 * Snapshot of download progress: Maximum and Current give the position, Success, Error, Skipped
 * and Warning are tallies, Reset and Complete are flags, and Label is free text.
 */
namespace QuasaNex.Domain.Items.Sbis
{
    public class SbisDownloadProgressInfo
    {
        #region свойства
        public bool Reset { get; set; }

        public int Maximum { get; set; }

        public bool Complete { get; set; }

        public int Current { get; set; }

        public int Success { get; set; }

        public int Error { get; set; }

        public int Skipped { get; set; }

        public int Warning { get; set; }

        public string Label { get; set; }

        #endregion свойства
    }
}
