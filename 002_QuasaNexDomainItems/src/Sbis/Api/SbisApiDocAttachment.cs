/*
 * Carries the fields of one document attachment as returned by the API: format, number, type,
 * optional date and sum, file name and several links. It also holds a list of M4DClass entries.
 */
using QuasaNex.Domain.Items.M4D;
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Sbis.Api
{
    public class SbisApiDocAttachment
    {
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

        /// <summary>
        /// M4Ds starts as an empty list, so callers can add to it or enumerate it without a null
        /// check unless a setter later assigns null.
        /// </summary>
        public SbisApiDocAttachment()
        {
            M4Ds = new List<M4DClass>();
        }
    }
}
