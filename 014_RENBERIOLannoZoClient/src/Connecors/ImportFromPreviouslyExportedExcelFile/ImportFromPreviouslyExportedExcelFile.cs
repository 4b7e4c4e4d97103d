/*
 * Keeps a static list of INN/KPP entries, built once when the type is first used, and checks an
 * INN and date against it using the shared rule inherited from Core.
 */
using System.Collections.Generic;
using RENBERIO.LannoZo.Client.Connectors.Common.Declare;





namespace RENBERIO.LannoZo.Client.Connecors.ImportFromPreviouslyExportedExcelFile
{
    public sealed class ImportFromPreviouslyExportedExcelFile : RENBERIO.LannoZo.Client.Connectors.Common.Core
    {
        public static readonly List<InnKpp> INNs = new List<InnKpp>(innsExcelPrevExported());

        public static bool containsINN(string inn, string lastDate, string checkYearOnly) =>
            containsINN(INNs, inn, lastDate, checkYearOnly);
    }
}
