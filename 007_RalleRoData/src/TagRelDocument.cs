/*
 * Join row placing a TagDocument on a DocFlow, with three value columns: a string, a nullable
 * timestamp and a nullable decimal, so one tag can carry text, a date or a number.
 */
namespace RalleRo.Data
{
    using System;
    
    public class TagRelDocument
    {
        public long Id { get; set; }
        public long TagDocumentId { get; set; }
        public long DocFlowId { get; set; }
        public string TagValue { get; set; }
        public Nullable<System.DateTime> TagTimestampValue { get; set; }
        public Nullable<decimal> TagDecimalValue { get; set; }
    
        public virtual DocFlow DocFlow { get; set; }
        public virtual TagDocument TagDocument { get; set; }
    }
}
