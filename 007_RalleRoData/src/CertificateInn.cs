/*
 * Maps an Inn string and subject text to one SubjectProfile through ProfileId.
 */
namespace RalleRo.Data
{
    public class CertificateInn
    {
        public int Id { get; set; }
        public int ProfileId { get; set; }
        public string Inn { get; set; }
        public string SubjectInfo { get; set; }

        public virtual SubjectProfile SubjectProfile { get; set; }
    }
}
