/*
 * Entity for a profile with Inn, Kpp, ShortName and DisdocApiKey strings, optionally tied to a
 * Subjects row by a nullable SubjectId and owning CertificateInn rows; that collection starts
 * empty.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class SubjectProfile
    {
        public SubjectProfile()
        {
            this.CertificateInn = new HashSet<CertificateInn>();
        }
    
        public int Id { get; set; }
        public Nullable<int> SubjectId { get; set; }
        public string DisdocApiKey { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string ShortName { get; set; }

        public virtual ICollection<CertificateInn> CertificateInn { get; set; }
        public virtual Subjects Subjects { get; set; }
    }
}
