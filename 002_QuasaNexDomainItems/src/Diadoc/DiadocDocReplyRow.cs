/*
 * Describes one document row with its box identifiers, linked initial and subordinate document
 * ids, key/value metadata and timestamps. Unlike DiadocRow, it does not extend DocFlowRow, and it
 * adds Id, party names, Checked, Method and RejectReason.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Diadoc
{
    public class DiadocDocReplyRow
    {
        public long Id { get; set; }
        public string OrganizationName { get; set; }
        public string CounteragentName { get; set; }
        public bool Checked { get; set; }
        public int Method { get; set; }
        public string RejectReason { get; set; }
        public string DocumentType { get; set; }
        public string Status { get; set; }
        public string StatusRus { get; set; }
        public string Direction { get; set; }
        public string Filename { get; set; }
        public string PathURL { get; set; }
        public string Timestamp { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDate { get; set; }
        public string MessageId { get; set; }
        public string EntityId { get; set; }
        public string OrganizationBoxId { get; set; }
        public string CounteragentBoxId { get; set; }
        /// <summary>
        /// Neither id list has an initializer, so both stay null until assigned.
        /// </summary>
        public List<string> InitialDocumentIds { get; set; }
        public List<string> SubordinateDocumentIds { get; set; }
        public string DepartmentId { get; set; }
        public string FromDepartmentId { get; set; }
        public string ToDepartmentId { get; set; }
        public string PacketId { get; set; }
        public string TypeNamedId { get; set; }
        public string Function { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Metadata also starts null here, unlike DiadocRow, where it defaults to an empty list.
        /// </summary>
        public List<MetadataItem> Metadata { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Timestamp and the document date are strings, while these two are nullable DateTime and
        /// stay null when not set.
        /// </summary>
        public DateTime? SendTimestamp { get; set; }
        public DateTime? LastModificationTimestamp { get; set; }
    }
}
