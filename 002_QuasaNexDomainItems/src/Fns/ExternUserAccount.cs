/*
 * Defines two plain data rows for an external document flow: ExternRow, a partial class extending
 * DocFlowRow with the document's identifiers, regulator, recipient, period, status and dates, and
 * ExternFLowFileRow, one file record of such a document. Each ExternRow holds its file records in
 * the ExternFLowFiles list, and neither type has behavior beyond auto-properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuasaNex.Domain.Items.Fns
{
    /// <summary>
    /// Аналог ExternFLowRow, но для Внешних Потоков
    /// </summary>
    public partial class ExternRow : DocFlow.DocFlowRow
    {
        public long Id { get; set; }
        public string Type { get; set; }
        public string Knd { get; set; }
        public string TextInfo { get; set; }
        public string Name { get; set; }
        public string Folder { get; set; }
        public Guid? Guid { get; set; }
        public Guid? ExternUserAccountId { get; set; }
        
        public Guid? ExternDocFlowId { get; set; }
        public string Regulator { get; set; }
        public string Reciever { get; set; }
        public string DocumentName { get; set; }

        public string Period { get; set; }

        public string Status { get; set; }
        public DateTime? SendDate { get; set; }

        public DateTime? LastStatusDate { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new row can have files added or enumerated without a null
        /// check, though the public setter can still replace it with null.
        /// </summary>
        public List<ExternFLowFileRow> ExternFLowFiles { get; set; } = new List<ExternFLowFileRow>();

    }


    /// <summary>
    /// Аналог ExternFLowFileRow, но для Внешних Потоков
    /// </summary>
    public class ExternFLowFileRow
    {
        public long Id { get; set; }
        public Guid Guid { get; set; }
        public Guid? OuterFlowGuid { get; set; }
        public Guid? FileId { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string FileFormat { get; set; }
        public string FileContent { get; set; }
        public long InterMediaId { get; set; }
        public Boolean Root { get; set; }        
        public byte[] Blob { get; set; }
    }
}
