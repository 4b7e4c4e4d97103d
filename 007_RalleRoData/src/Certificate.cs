/*
 * A certificate row holding thumbprint, serial number, subject text and a media id, with a
 * required DateFrom to DateTo validity range. It links to documents through DocflowCertificate
 * rows, and that collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class Certificate
    {
        public Certificate()
        {
            DocflowCertificate = new HashSet<DocflowCertificate>();
        }

        public int Id { get; set; }
        public long MediaId { get; set; }
        public string Thumbprint { get; set; }
        public string SerialNumber { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public string Subject { get; set; }

        public virtual ICollection<DocflowCertificate> DocflowCertificate { get; set; }
    }
}
