using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.ArchiveData
{
    /// <summary>
    /// Common base for rows of archive flows. ArchiveFlowType says which subtype the row is.
    /// </summary>
    public class ArchiveFlowRow
    {
        public long Id { get; set; }

        public long? DocflowId { get; set; }

        public string FlowNumber { get; set; }

        public System.DateTime? FlowDate { get; set; }

        public int? OrgId { get; set; }

        /// <summary>
        /// The default 0 is ArchiveAnnihilAct, the only value defined.
        /// </summary>
        public ArchiveFlowTypes ArchiveFlowType { get; set; }

        /// <summary>
        /// Id Положения или Документа СЭД, которому принадлежит данный Документ на загрузку, должно быть пустым для Положений
        /// </summary>
        public long? ParentId { get; set; }
    }

    /// <summary>
    /// Explicit values, because they are stored in ArchiveFlowType.
    /// </summary>
    public enum ArchiveFlowTypes
    {
        ArchiveAnnihilAct = 0
    }
}
