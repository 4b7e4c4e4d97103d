/*
 * Describes one document row shown under a nomenclature. It holds the document id, its flow kind
 * with a display name, the name, number and date, the counterparty, a remark, the general type,
 * the type id as text and an archive flag.
 */
using QuasaNex.Domain.Items.DocFlow;
using System;

namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomenclatureDocBandRow
    {
        public int NomencId { get; set; }

        public long DocId { get; set; } 

        /// <summary>
        /// Kind holds the enum value, and KindName holds the display text, which is assigned
        /// separately.
        /// </summary>
        public FlowType Kind { get; set; }

        public string KindName { get; set; }

        public string DocName { get; set; }

        public string DocNumber { get; set; }

        public DateTime? DocDate { get; set; }

        public int? CounteragentId { get; set; }

        public string CounteragentName { get; set; }

        public string Remark { get; set; }

        public int? GeneralDocTypeId { get; set; }

        public string DocTypeIdString { get; set; }

        public bool IsArchive { get; set; }
    }
}
