/*
 * Defines flat view shapes for documents. DiadocView carries display texts and mostly
 * string-formatted dates for one flow. DiadocMediaView describes one media file. DiadocMinimal
 * pairs a flow id with organization and counteragent subject rows and the message and entity ids.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Diadoc
{
    public class DiadocView
    {
        /// <summary>
        /// FlowId is long, while OrganizationId, LoadUserId and UserId are nullable int and stay
        /// null when absent.
        /// </summary>
        public long FlowId { get; set; }
        public string Folder { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string TypeNamedId { get; set; }
        public string FileName { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDate { get; set; }
        public string Organization { get; set; }
        public int? OrganizationId { get; set; }
        public string Department { get; set; }
        public string CounterAgent { get; set; }
        /// <summary>
        /// MediaIdList holds long ids and starts null, while DiadocMediaView.MediaId is int.
        /// FileCount is a separate field and is not derived from this list here.
        /// </summary>
        public List<long> MediaIdList { get; set; }
        public int FileCount { get; set; }
        /// <summary>
        /// LoadDate, DocumentSendDate and DocumentLastStamp are strings, whereas DocFlowDate and
        /// StorageDate below are nullable DateTime.
        /// </summary>
        public string LoadDate { get; set; }
        public int? LoadUserId { get; set; }
        public string PathUrl { get; set; }
        public string StatusRus { get; set; }
        public string Direction { get; set; }
        public string DirectionRus { get; set; }
        public string Function { get; set; }
        public string DocumentSendDate { get; set; }
        public string DiadocOrgId { get; set; }
        public string DiadocMessageId { get; set; }
        public string DiadocEntityId { get; set; }
        public bool ExistsInnerText { get; set; }
        public bool IsFlowFinished { get; set; }
        public string DocumentLastStamp { get; set; }
        public string Comment { get; set; }
        public bool IsArchive { get; set; }
        public string StorageReason { get; set; }
        public string PowerOfAttorneyStatus { get; set; }
        public bool HasMRPoA { get; set; }
        public int? UserId { get; set; }
        public bool IsModificated { get; set; }
        public string Status { get; set; }
        public DateTime? DocFlowDate { get; set; }
        /// <summary>
        /// DepartmentId is a string, the same type as in DiadocRow.
        /// </summary>
        public string DepartmentId { get; set; }
        public DateTime? StorageDate { get; set; }
    }

    public class DiadocMediaView
    {
        public int MediaId { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
    }

    public class DiadocMinimal
    {
        public long FlowId { get; set; }
        public Subject.SubjectDiadocRow DiadocOrg { get; set; }
        public Subject.SubjectDiadocRow DiadocCounteragent { get; set; }
        public string DiadocMessageId { get; set; }
        public string DiadocEntityId { get; set; }
        /// <summary>
        /// The property is spelled DeparmentId, and any code that binds by name must use that
        /// spelling.
        /// </summary>
        public string DeparmentId { get; set; }
    }
}
