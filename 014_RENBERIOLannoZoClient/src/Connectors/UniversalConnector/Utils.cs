/*
 * Gives per-connector INN lists and lookups across all connectors. ImportFromCriptoProArxiv
 * copies, once, the list whose key passes connectorLicNames.isConnectorCriptoProArx. Utils walks
 * every connector returned by connNameINN to find names and entries by INN.
 */
using System.Collections.Generic;
using System.Linq;
using RENBERIO.LannoZo.Client.Connectors.Common;
using RENBERIO.LannoZo.Client.Connectors.Common.Declare;








namespace RENBERIO.LannoZo.Client.Connectors.UniversalConnector
{
    public sealed class ImportFromCriptoProArxiv : RENBERIO.LannoZo.Client.Connectors.Common.Core
    {
        public static readonly List<InnKpp> INNs;

        /// <summary>
        /// First throws InvalidOperationException if no key matches, which makes the type unusable.
        /// </summary>
        static ImportFromCriptoProArxiv() {
            INNs = new System.Collections.Generic.List<RENBERIO.LannoZo.Client.Connectors.Common.Declare.InnKpp>();
            INNs.AddRange(connNameINN().First(nme => connectorLicNames.isConnectorCriptoProArx(nme.Key)).Value);
        }

        public static bool containsINN(string inn, string lastDate, string checkYearOnly) => containsINN(INNs, inn, lastDate, checkYearOnly);
    }

    public class Utils : RENBERIO.LannoZo.Client.Connectors.Common.Core
    {
        /// <summary>
        /// Returns the Name of the first entry with this INN, following dictionary enumeration
        /// order. Returns an empty string if none is found.
        /// </summary>
        public static string orgNameByInn(string inn)
        {
            var result = string.Empty;
            foreach (var i in Core.connNameINN())
            {
                var b = i.Value.FirstOrDefault(w => inn.Equals(w.INN));
                if (b != null)
                {
                    result = b.Name;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists every connector key whose entries include the INN. The list is empty when none do.
        /// </summary>
        public static IList<string> connectorNamesByInn(string inn)
        {
            IList<string> result = new List<string>();
            foreach (var i in Core.connNameINN())
            {
                if (i.Value.Any(inn_kpp => inn.Equals(inn_kpp.INN))) result.Add(i.Key);
            }

            return result;
        }

        /// <summary>
        /// Throws if the connector name or the INN is absent. Sorting puts null end dates last, so
        /// the latest dated entry wins.
        /// </summary>
        public static InnKpp byInnAndConnectorName(string inn, string connecorName)
        {
            return Core.connNameINN().First(kv => kv.Key == connecorName).Value.Where(i => i.INN == inn).OrderByDescending(o => o.lastDate).First();
        }
    }
}
