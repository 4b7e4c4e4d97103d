// The Kontur Extern report types that KonturExternDocument looks up by the type of a flow's
// root file (the authority a report goes to).
using System.Collections.Generic;

namespace QuasaNex.Core.Helpers.KonturExternDictionary
{
    /// <summary>Тип отчета Контур.Экстерн: контролирующий орган</summary>
    public class KonturExternTypes
    {
        public string Authority { get; set; }
    }

    public static class KonturExternTypesDictionary
    {
        public static readonly Dictionary<string, List<KonturExternTypes>> Documents = new Dictionary<string, List<KonturExternTypes>>
        {
            { "urn:document:fns534-report", new List<KonturExternTypes> { new KonturExternTypes { Authority = "ФНС" } } },
            { "urn:document:pfr-report", new List<KonturExternTypes> { new KonturExternTypes { Authority = "ПФР" } } },
            { "urn:document:stat-report", new List<KonturExternTypes> { new KonturExternTypes { Authority = "Росстат" } } },
            { "urn:document:fss-report", new List<KonturExternTypes> { new KonturExternTypes { Authority = "ФСС" } } },
            { "urn:document:sfr-report-report-document", new List<KonturExternTypes> { new KonturExternTypes { Authority = "СФР" } } },
        };
    }
}
