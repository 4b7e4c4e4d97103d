/*
 * DocFlow subtype that adds document fields, links and state as strings, along with nullable dates
 * and a nullable sum, so a SbisFlow can be passed anywhere a DocFlow is expected.
 */
namespace RalleRo.Data
{
    using System;
    
    public class SbisFlow : DocFlow
    {
        public Nullable<System.DateTime> DocDate { get; set; }
        public string DocNumber { get; set; }
        public Nullable<decimal> DocSum { get; set; }
        public Nullable<System.DateTime> DocTermDate { get; set; }
        public string DocName { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> ServerCreateDateTime { get; set; }
        public string DocType { get; set; }
        public string DocSubType { get; set; }
        public string Direction { get; set; }
        public string DocLinkForOrg { get; set; }
        public string DocArchLink { get; set; }
        public string DocPdfLink { get; set; }
        public string StateCode { get; set; }
        public string StateName { get; set; }
        public string DepartmentId { get; set; }
        public string SbisDocId { get; set; }
        public Nullable<System.DateTime> EventDateTime { get; set; }
        public string EventId { get; set; }
    
        /// <summary>
        /// Returns this same instance typed as DocFlow. It has no setter or backing field, so
        /// sbisFlow.DocFlow is reference-equal to sbisFlow.
        /// </summary>
        public DocFlow DocFlow => this;
    }
}
