/*
 * Carries one row of a document search result. It holds the document's identity, name, number and
 * dates, its media file, its flow kind, the counterparty and organization ids, and status and type
 * fields for several external document flows.
 */
using QuasaNex.Domain.Items.DocFlow;
using System;

namespace RalleRo.Data.Factories.FactFindFile
{
    public class DocQuery
    {
        public long DocId { get; set; }
        public string DocName { get; set; }
        public string DocNumber { get; set; }
        public string DocDateString { get; set; }
        /// <summary>
        /// DocDate, DocDateDateTime and DocDateString are separate properties, and none is derived
        /// from another here.
        /// </summary>
        public DateTime? DocDate { get; set; }
        public DateTime? DocDateDateTime { get; set; }
        public string DiadocType { get; set; }
        public long MediaId { get; set; }
        public string MediaName { get; set; }
        public string InnerText { get; set; }
        public FlowType Kind { get; set; }
        public DateTime LoadDate { get; set; }
        public DateTime? DocFlowDate { get; set; }
        /// <summary>
        /// Only code in the same assembly can set SendDate; outside callers can only read it.
        /// </summary>
        public DateTime? SendDate { get; internal set; }
        public int? CounteragentId { get; set; }
        public int? OrganizationId { get; set; }
        public DateTime? FlowFinishDate { get; set; }
        public string DiadocStatus { get; set; }
        public string DiadocStatusRus { get; set; }
        public int ScanDocType { get; set; }
        public string SbisDocType { get; set; }
        public string SbisStateName { get; set; }
        public string Direction { get; set; }
        public bool IsArchive { get; set; }
        public bool IsRiched { get; set; }
        public DateTime? DateToCertificate { get; set; }
        public string DocStatus { get; set; }
        public string PacketId { get; set; }
        public string Comment { get; set; }
    }
}
