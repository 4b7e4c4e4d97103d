/*
 * Carries one Diadoc record as settable properties with no logic; LoadDate is a non-nullable
 * DateTime while Guid is kept as a string.
 */
using System;

namespace QuasaNex.Domain.Items.Diadoc
{
    public class DiadocCollation
    {
        public long FlowId { get; set; }

        public string Title { get; set; }

        public DateTime LoadDate { get; set; }

        public string Guid { get; set; }

        public string Type { get; set; }

        public string Filename { get; set; }

        public string StatusRus { get; set; }

        public string OrgName { get; set; }
    }
}
