/*
 * A certificate record with thumbprint, serial number, subject and validity dates, tied to a media
 * item by MediaId. It holds DocflowCertificateRow links to document flows, and that list starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Certificate
{
    public class CertificateRow
    {        
        public CertificateRow()
        {
            DocflowCertificateRows = new List<DocflowCertificateRow>();
        }

        public int Id { get; set; }

        public long MediaId { get; set; }

        public string Thumbprint { get; set; }

        public string SerialNumber { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public string Subject { get; set; }

        public List<DocflowCertificateRow> DocflowCertificateRows { get; set; }
    }
}
