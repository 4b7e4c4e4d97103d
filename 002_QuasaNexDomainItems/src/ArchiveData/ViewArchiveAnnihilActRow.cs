/*
 * A flat display row for one AnnihilAct, with text columns DisplayName and DisplayOrg; ActDate is
 * not nullable, so an unset date reads as DateTime.MinValue.
 */
using System;

namespace QuasaNex.Domain.Items.ArchiveData
{
    public class ViewArchiveAnnihilActRow
    {
        public long Id { get; set; }

        public string DisplayName { get; set; }

        public string ActNumber { get; set; }

        public DateTime ActDate { get; set; }

        public string Description { get; set; }

        public bool IsCancel { get; set; }

        public int? OrgId { get; set; }

        public string DisplayOrg { get; set; }
    }
}
