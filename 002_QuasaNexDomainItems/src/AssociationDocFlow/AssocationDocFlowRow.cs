/*
 * An association with a name, an optional scheme id and DocFlowId, owning a list of
 * AssociationDocFlowRelRow links to document flows.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.AssociationDocFlow
{
    public class AssocationDocFlowRow
    {
        public AssocationDocFlowRow()
        {
            // RelRows starts empty so links can be added at once; the public setter can still
            // replace it, even with null.
            RelRows = new List<AssociationDocFlowRelRow>();
        }

        public int Id { get; set; }

        public int? SetSchemeId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// оригинальный Id положения
        /// </summary>
        public long? DocFlowId { get; set; }

        public List<AssociationDocFlowRelRow> RelRows { get; set; }
    }
}
