/*
 * Packs FlowType values into an int bit mask and tests membership, each mapped type owning one
 * power-of-two bit in Weights.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.DocFlow
{
    public static class FlowTypeExtensions
    {
        /// <summary>
        /// Unmapped types weigh 0, adding nothing to a mask and never matching.
        /// </summary>
        private static int GetWeight(this FlowType value)
        {
            if (!Weights.TryGetValue(value, out var result))
            {
                return 0;
            }
            return result;
        }

        /// <summary>
        /// Empty input gives 0; duplicates change nothing; DiadocFlow plus SbisFlow gives 2 | 8 =
        /// 10.
        /// </summary>
        public static int Encode(this IEnumerable<FlowType> items)
        {
            var result = 0;
            foreach (var value in items)
            {
                result |= value.GetWeight();
            }

            return result;
        }

        public static bool IsInMask(this FlowType value, int encodedValue)
        {
            var weight = value.GetWeight();
            if (weight == 0)
            {
                return false;
            }

            // SbisFlow against 10: 10 & 8 = 8, so true.
            return (encodedValue & weight) == weight;
        }

        private static readonly Dictionary<FlowType, int> Weights = new Dictionary<FlowType, int>
        {
            { FlowType.ScanFlow, 1 },
            { FlowType.DiadocFlow, 2 },
            { FlowType.KonturExternFlow, 4 },
            { FlowType.SbisFlow, 8 },
            { FlowType.ArchiveFlow, 16 },
            { FlowType.TaxComFlow, 32 },
            { FlowType.KiasFlow, 64 },
            { FlowType.CabinetCbFlow, 128 },

        };
    }
}
