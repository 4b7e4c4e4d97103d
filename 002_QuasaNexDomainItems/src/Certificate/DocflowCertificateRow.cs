/*
 * Links one document flow to one certificate by CertificateId.
 */
namespace QuasaNex.Domain.Items.Certificate
{
    public class DocflowCertificateRow
    {
        public long Id { get; set; }

        public long DocflowId { get; set; }

        public int CertificateId { get; set; }
    }
}
