/*
 * DocFlow subtype carrying a TaxCom_DocFlowId string, a nullable date and nullable codes; its
 * DocFlow property returns this same instance.
 */
namespace RalleRo.Data
{
    using System;
    
    public class TaxComDocFlow : DocFlow
    {
        public string TaxCom_DocFlowId { get; set; }
        public string ReglamentCode { get; set; }
        public string Name { get; set; }
        public Nullable<System.DateTime> DocDate { get; set; }
        public string DocNum { get; set; }
        public Nullable<int> Direction { get; set; }
        public Nullable<int> DocType { get; set; }
        public Nullable<int> DocTypeId { get; set; }
    
        public DocFlow DocFlow => this;
    }
}
