/*
 * Stored form of a document attachment. It has the same media fields as SbisApiDocAttachment plus
 * the numeric Id and MediaId, and the constructor creates the M4Ds list empty.
 */
using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.M4D;

namespace QuasaNex.Domain.Items.Sbis
{
    public class SbisDocAttachment
    {
        public SbisDocAttachment()
        {
            M4Ds = new List<M4DClass>();
        }

        /// <summary>
        /// Id and MediaId have no counterpart in SbisApiDocAttachment, so they stay 0 until
        /// something assigns them.
        /// </summary>
        public long Id { get; set; }

        public long MediaId { get; set; }

        public string FormatVersion { get; set; }
        public DateTime? MediaDate { get; set; }
        public string SbisId { get; set; }
        public string MediaName { get; set; }
        public string MediaNum { get; set; }
        public string MediaSubType { get; set; }
        public decimal? MediaSum { get; set; }
        public string MediaType { get; set; }
        public string MediaFileName { get; set; }
        public string MediaFileLink { get; set; }
        public string CabinetLink { get; set; }
        public string HtmlLink { get; set; }
        public string PdfLink { get; set; }

        public List<M4DClass> M4Ds { get; set; }
    }
}
