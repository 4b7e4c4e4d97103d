// The folder-pumping duty whose start event DiadocWatcherForm handles (Pumping_StartProccess
// hands it the folders of the list).
namespace QuasaNex.Download.DiskKomodo
{
    public class PumpingDuty
    {
        /// <summary>Папки, в которых ищутся документы</summary>
        public string[] ListDirs { get; set; }
    }
}
