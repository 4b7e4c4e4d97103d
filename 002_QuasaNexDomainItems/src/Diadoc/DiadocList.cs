/*
 * Defines DiadocList as a plain List of DiadocRow. Each DiadocRow extends DocFlowRow, so it
 * carries the shared flow fields and a media list, and adds document fields such as folder, type,
 * status, box identifiers, linked document ids and key/value metadata. MetadataItem is the
 * key/value pair type and is also used by DiadocDocReplyRow.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Diadoc
{
    /// <summary>
    /// Adds no members beyond List&lt;DiadocRow&gt;, and the parameterless constructor leaves it
    /// empty.
    /// </summary>
    public class DiadocList : List<DiadocRow>
    {
        public DiadocList() { }
    }

    /// <summary>
    /// Building a row runs the DocFlowRow constructor, so ListMedia already exists when the row is
    /// created.
    /// </summary>
    public class DiadocRow : DocFlow.DocFlowRow
    {
        /// <summary>
        /// The explicit null matches the default for a string property, so XmlContent is empty
        /// until assigned.
        /// </summary>
        public string XmlContent { get; set; } = null;

        public string Folder { get; set; }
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
        /// Metadata starts as an empty list, so items can be added without a null check.
        /// InitialDocumentIds and SubordinateDocumentIds have no initializer and start null.
        /// </summary>
        public List<MetadataItem> Metadata { get; set; } = new List<MetadataItem>();
        public string Version { get; set; }
        public DateTime? SendTimestamp { get; set; }
        public DateTime? LastModificationTimestamp { get; set; }
        public string PowerOfAttorneyStatus { get; set; }
    }

    /// <summary>
    /// Nothing enforces unique keys, so a Metadata list can hold the same Key more than once.
    /// </summary>
    public class MetadataItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    };
}
