/*
 * Row mapping an optional Subjects row to TaxComId, FnsParticipantId, name and type strings;
 * SubjectId is nullable, so a row may stand alone.
 */
namespace RalleRo.Data
{
    using System;
    
    public class TaxComSubject
    {
        public long Id { get; set; }
        public Nullable<int> SubjectId { get; set; }
        public string TaxComId { get; set; }
        public string FnsParticipantId { get; set; }
        public string OrgName { get; set; }
        public string OrgType { get; set; }
    
        public virtual Subjects Subject { get; set; }
    }
}
