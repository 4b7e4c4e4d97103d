// Example caller of the connector library: asks ConnectorControler about a few INNs and prints what it answers.
// Usage: ConnectorsExample.exe [dd.MM.yyyy] [INN ...]  (default: today and the INNs below)
using System;
using System.Globalization;
using System.Linq;
using RENBERIO.LannoZo.Client.Connectors.Common.Declare;
using RENBERIO.LannoZo.Client.Connectors.Controler;

static class Program
{
    static void Main(string[] args)
    {
        var date = args.Length > 0 ? args[0] : DateTime.Today.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        // licensed without end date, licensed until 30.06.2027, ended 31.12.2023, unknown
        var inns = args.Length > 1 ? args.Skip(1).ToArray() : new[] { "9900000000", "7710541631", "7750005588", "1234567890" };
        Console.WriteLine($"check date {date}");
        foreach (var inn in inns)
        {
            Console.WriteLine($"INN {inn}: orgNameByInn = \"{ConnectorControler.orgNameByInn(inn)}\"");
            var names = ConnectorControler.connectorNamesByInn(inn);
            Console.WriteLine($"  connectorNamesByInn = [{string.Join("; ", names ?? new string[0])}]");
            var ik = ConnectorControler.byInnAndConnectorName(inn, connectorLicNames.ConnectorCriptoPro) as InnKpp;
            Console.WriteLine("  byInnAndConnectorName = " + (ik == null ? "null"
                : $"{ik.INN}/{ik.KPP} {ik.Name}, until {ik.lastDate?.ToString("dd.MM.yyyy") ?? "-"}, contract {ik.ContractNo}, tariff {ik.Tariff}"));
            foreach (var yearOnly in new[] { "false", "true" })
                Console.WriteLine($"  permits (year only {yearOnly}): CriptoProArxiv {ConnectorControler.ImportFromCriptoProArxiv(inn, date, yearOnly)}"
                    + $", PreviouslyExportedExcelFile {ConnectorControler.ImportFromPreviouslyExportedExcelFileConnectorPermits(inn, date, yearOnly)}"
                    + $", ExcelTraceableIItem {ConnectorControler.PermitsConnectorImportFromExcelTraceableIItem(inn, date, yearOnly)}");
        }
    }
}
