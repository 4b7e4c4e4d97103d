/*
 * Records one document-flow item's membership in a nomenclature. It holds the nomenclature's id,
 * name and index, an optional user, entry and exit dates and a remark.
 */
using System;

namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomenclatureStoryRow
    {
        public long Id { get; set; }

        public long DocFlowId { get; set; }

        public int NomenclatureId { get; set; }

        public string NomenclatureName { get; set; }

        public string NomenclatureIdx { get; set; }

        public int? UserId { get; set; }

        public DateTime? InDate { get; set; }

        public DateTime? OutDate { get; set; }

        public string Remark { get; set; }
    }
}
