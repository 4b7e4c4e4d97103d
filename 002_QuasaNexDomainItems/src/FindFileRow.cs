/*
 * Holds one search hit as plain settable properties. Its own type is reused for the files in
 * MediaList, so a document row holds rows of the same shape, each carrying a file's MediaId,
 * MediaFileName and MediaInnerText.
 */
using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.DocFlow;

namespace QuasaNex.Domain.Items
{
    /// <summary>
    /// One found document in the search results (the grid of FileFindForm), with its found files in MediaList.
    /// </summary>
    public class FindFileRow
    {
        public FlowType Kind { get; set; }
        public string KindName { get; set; }
        public long DocFlowId { get; set; }
        public long DossierId { get; set; }
        public string DossierName { get; set; }
        /// <summary>
        /// Nullable, unlike the long ids above, so a row may carry no organization id at all.
        /// </summary>
        public int? OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string CounteragentName { get; set; }
        public string DocumentName { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentDate { get; set; }
        public DateTime? DocFlowDate { get; set; }
        public DateTime? SendDate { get; set; }
        public DateTime? FlowFinishDate { get; set; }
        /// <summary>
        /// LoadDate is the only non-nullable date here, so a row never given one holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LoadDate { get; set; }
        public string DocStatus { get; set; }
        public string Direction { get; set; }
        public int FileCount { get; set; }
        public string Comment { get; set; }
        public bool IsExistInnerText { get; set; }
        public bool IsArchive { get; set; }
        public bool HasRichedData { get; set; }
        public DateTime? DateToCertificate { get; set; }
        public string PacketId { get; set; }
        public long MediaId { get; set; }
        public string MediaFileName { get; set; }
        public string MediaInnerText { get; set; }
        public string DocumentFileName { get; set; }
        /// <summary>
        /// Starts as an empty list, so files can be added without creating it first; each nested
        /// row starts with its own empty list.
        /// </summary>
        public List<FindFileRow> MediaList { get; set; } = new List<FindFileRow>();
    }
}
