using System;

namespace RENBERIO.QuasaNex.Domain.Items.CryptoProArchive
{
    /// <summary>
    /// Запись истории документа в КриптоПро Архив
    /// </summary>
    public class DocHistoryItem
    {
        public string SourceSystemName { get; set; }
        public string ActionName { get; set; }
        public string ActionDetails { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
