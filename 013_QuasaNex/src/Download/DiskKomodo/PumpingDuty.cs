// Written for the build: the folder-pumping duty whose start event DiadocWatcherForm handles (Pumping_StartProccess
// hands it the folders of the list); no file of the first commit holds it.
namespace QuasaNex.Download.DiskKomodo
{
    public class PumpingDuty
    {
        /// <summary>Папки, в которых ищутся документы</summary>
        public string[] ListDirs { get; set; }
    }
}
