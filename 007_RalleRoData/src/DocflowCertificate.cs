/*
 * Link row joining one DocFlow to one Certificate, so each side can have many of the other.
 */
namespace RalleRo.Data
{
    public class DocflowCertificate
    {
        public long Id { get; set; }
        public long DocflowId { get; set; }
        public int CertificateId { get; set; }

        public virtual Certificate Certificate { get; set; }
        public virtual DocFlow DocFlow { get; set; }
    }
}
