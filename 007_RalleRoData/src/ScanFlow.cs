/*
 * DocFlow subtype for a scanned document, adding naming, placement, dates and numbers, along with
 * a DepartmentGeneral reference.
 */
namespace RalleRo.Data
{
    using System;
    
    public class ScanFlow : DocFlow
    {
        public string Name { get; set; }
        public string Note { get; set; }
        public Nullable<System.DateTime> CloseDate { get; set; }
        public string Placement { get; set; }
        public Nullable<System.DateTime> LastModification { get; set; }
        public byte ScanType { get; set; }
        public string DocNum { get; set; }
        public Nullable<System.DateTime> DocDate { get; set; }
        public string Direction { get; set; }
        public bool Verification { get; set; }
        public Nullable<int> DocTypeId { get; set; }
        /// <summary>
        /// Neither DocTypeId nor DocType has a navigation here; both are nullable ints kept side by
        /// side.
        /// </summary>
        public Nullable<int> DocType { get; set; }
        public Nullable<int> DepartamentId { get; set; }
        public string DocFunction { get; set; }
    
        /// <summary>
        /// Returns this instance typed as DocFlow, with no setter or backing field.
        /// </summary>
        public DocFlow DocFlow => this;
        public virtual DepartmentGeneral DepartmentGeneral { get; set; }
    }
}
