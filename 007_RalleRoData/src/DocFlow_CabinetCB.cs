/*
 * Adds the cabinet's identifiers, status, sender details and confidentiality flag to the inherited
 * DocFlow columns, with related files and receipts as navigation collections.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    /// <summary>
    /// Exchange with the Bank of Russia personal cabinet, stored as a subtype of DocFlow.
    /// </summary>
    public class DocFlow_CabinetCB : DocFlow
    {
        public DocFlow_CabinetCB()
        {
            // Both collections start empty, so a new flow can take files and receipts before it is
            // saved; a HashSet ignores adding an item equal to one it already holds.
            CabinetCB_Files = new HashSet<CabinetCB_File>();
            CabinetCB_Receipts = new HashSet<CabinetCB_Receipt>();
        }

        public string LK_CB_DocFlowId { get; set; }
        public string CorrelationId { get; set; }
        public string GroupId { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string Status { get; set; }
        public string TaskName { get; set; }
        public string RegNumber { get; set; }
        public long? TotalSize { get; set; }
        public string Sender_Inn { get; set; }
        public string Sender_Ogrn { get; set; }
        public string Sender_Bik { get; set; }
        public string Sender_RegNum { get; set; }
        public string Sender_DivisionCode { get; set; }
        public bool? Confidential { get; set; }

        public virtual ICollection<CabinetCB_File> CabinetCB_Files { get; set; }
        public virtual ICollection<CabinetCB_Receipt> CabinetCB_Receipts { get; set; }
        /// <summary>
        /// Returns the object itself typed as its base, so code written against a DocFlow property
        /// reaches the shared fields.
        /// </summary>
        public DocFlow DocFlow => this;
    }
}
