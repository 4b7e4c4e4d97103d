namespace QuasaNex.Domain.Items.DocFlow
{
    /// <summary>
    /// The gaps before 100 and 200 keep those values fixed. Stored numbers must not change.
    /// </summary>
    public enum FlowType
    {
        ScanFlow = 0,
        DiadocFlow = 1,
        KonturExternFlow = 2,
        SbisFlow = 3,
        ArchiveFlow = 4,
        TaxComFlow = 5,

        KiasFlow = 100,
        CabinetCbFlow = 200,

        // The same stored values under the names the document band and its operations use.
        NotSet = ScanFlow, Scan = ScanFlow, Diadoc = DiadocFlow, Other = KonturExternFlow, Sbis = SbisFlow,
        TaxCom = TaxComFlow, Kias = KiasFlow, CabinetCB = CabinetCbFlow, CabinetCb = CabinetCbFlow,
    }
}
