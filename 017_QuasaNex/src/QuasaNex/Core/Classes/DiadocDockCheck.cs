/*
 * Pairs an organization id with a checked flag; DiadocOrgCheckList is simply a list of these
 * pairs.
 */
using System.Collections.Generic;

namespace QuasaNex.Core.Classes
{
    public class DiadocDockCheck
    {
        public string OrganizationId { get; set; }
        public bool IsChecked { get; set; }
    }

    public class DiadocOrgCheckList : List<DiadocDockCheck>
    {
    }
}
