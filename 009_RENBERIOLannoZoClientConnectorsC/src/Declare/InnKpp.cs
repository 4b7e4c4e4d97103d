/*
 * Holds one organisation record. A null lastDate means the entry has no end date, and LicFile is
 * read from Core rather than stored.
 */
namespace RENBERIO.LannoZo.Client.Connectors.Common.Declare
{
using System;
  public class InnKpp
  {
    public string INN { get; set; }
    public string KPP { get; set; }
    public string Name { get; set; }
    public DateTime? lastDate { get; set; }
    public string ContractNo { get; set; }
    public DateTime? ContractDate { get; set; }
    public string Tariff { get; set; }
    public string LicFile { get=>Core.LicFile; }
    public string Saleman { get; set; }
  }
}
