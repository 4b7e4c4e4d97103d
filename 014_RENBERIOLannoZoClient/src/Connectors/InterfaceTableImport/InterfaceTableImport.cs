/*
 * Keeps a private static INN/KPP list for table import, built once, and exposes only the
 * date-aware INN check from Core against it.
 */
using System.Collections.Generic;
using RENBERIO.LannoZo.Client.Connectors.Common.Declare;






namespace RENBERIO.LannoZo.Client.Connectors.InterfaceTableImport
{
    public sealed class InterfaceTableImport : RENBERIO.LannoZo.Client.Connectors.Common.Core
    {
        private static readonly List<InnKpp> INNs = new List<InnKpp>(innsTableImport());

        public static bool containsINN(string inn, string lastDate, string checkYearOnly) =>
            containsINN(INNs, inn, lastDate, checkYearOnly);
    }
}
