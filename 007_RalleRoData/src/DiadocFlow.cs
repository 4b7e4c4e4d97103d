/*
 * A DocFlow subtype carrying the Diadoc-side fields of a document: type, status with StatusRus
 * text, direction, file name and path, message, entity, packet and box ids, department ids,
 * number, date, XML data and version. Most values are strings, Timestamp and DocumentDate
 * included. SendTimestamp, DocumentDateTimeStamp and LastModificationTimestamp are nullable
 * DateTime. Key/value extras live in DiadocFlowMetadata rows, which the constructor starts empty
 * after the base constructor has set up the DocFlow collections. DocFlow returns the same object
 * typed as the base.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class DiadocFlow : DocFlow
    {
        public DiadocFlow()
        {
            DiadocFlowMetadata = new HashSet<DiadocFlowMetadata>();
        }

        public string Type { get; set; }
        public string Status { get; set; }
        public string StatusRus { get; set; }
        public string Direction { get; set; }
        public string Filename { get; set; }
        public string PathURL { get; set; }
        public string Timestamp { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDate { get; set; }
        public string XmlData { get; set; }
        public string Folder { get; set; }
        public string MessageId { get; set; }
        public string EntityId { get; set; }
        public string CounteragentBoxId { get; set; }
        public string DepartmentId { get; set; }
        public string FromDepartmentId { get; set; }
        public string ToDepartmentId { get; set; }
        public string PacketId { get; set; }
        public string TypeNamedId { get; set; }
        public string Function { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
        public DateTime? SendTimestamp { get; set; }
        public DateTime? DocumentDateTimeStamp { get; set; }
        public DateTime? LastModificationTimestamp { get; set; }
        public string PowerOfAttorneyStatus { get; set; }

        public virtual ICollection<DiadocFlowMetadata> DiadocFlowMetadata { get; set; }
        public DocFlow DocFlow => this;
    }
}
