namespace QuasaNex.Domain.Items.Statistics.Diadoc
{
    /// <summary>Diadoc documents of an organization over a period, by direction.</summary>
    public class StatDiadocOrgTotalInfo
    {
        public int InboundCount { get; set; }
        public int OutboundCount { get; set; }
    }

    /// <summary>Diadoc documents of one type, by direction.</summary>
    public class StatDiadocDocTypeInfo
    {
        public string DocTypeName { get; set; }
        public int InboundCount { get; set; }
        public int OutboundCount { get; set; }
    }

    /// <summary>Diadoc documents of one period (month, quarter or year, by PeriodIndex), by direction.</summary>
    public class StatDiadocDocPeriodInfo
    {
        public int Year { get; set; }
        public int PeriodIndex { get; set; }
        public int InboundCount { get; set; }
        public int OutboundCount { get; set; }
    }
}

namespace QuasaNex.Domain.Items.Statistics.Sbis
{
    /// <summary>SBIS documents of an organization over a period, by direction.</summary>
    public class StatSbisOrgTotalInfo
    {
        public int InboundCount { get; set; }
        public int OutboundCount { get; set; }
    }

    /// <summary>SBIS documents of one type, by direction.</summary>
    public class StatSbisDocTypeInfo
    {
        public string DocTypeName { get; set; }
        public int InboundCount { get; set; }
        public int OutboundCount { get; set; }
    }

    /// <summary>SBIS documents of one period, by direction.</summary>
    public class StatSbisDocPeriodInfo
    {
        public int Year { get; set; }
        public int PeriodIndex { get; set; }
        public int InboundCount { get; set; }
        public int OutboundCount { get; set; }
    }
}

namespace QuasaNex.Domain.Items.Statistics.Dossier
{
    /// <summary>Documents from disk of an organization over a period.</summary>
    public class StatDossierOrgTotalInfo
    {
        public int TotalCount { get; set; }
    }

    /// <summary>Documents from disk of one type.</summary>
    public class StatDossierDocTypeInfo
    {
        public string DocTypeName { get; set; }
        public int Count { get; set; }
    }

    /// <summary>Documents from disk of one period.</summary>
    public class StatDossierDocPeriodInfo
    {
        public int Year { get; set; }
        public int PeriodIndex { get; set; }
        public int Count { get; set; }
    }
}
