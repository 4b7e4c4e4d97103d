/*
 * Optional criteria for selecting AnnihilAct rows; every value-type criterion is nullable, so each
 * can be left unset.
 */
using System;

namespace QuasaNex.Domain.Items.ArchiveData
{
    public class AnnihilActFilterCriteria
    {
        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public bool? IsCancel { get; set; }

        public string ActNumber { get; set; }

        public int? UserId { get; set; }

        public int? OrgId { get; set; }
    }
}
