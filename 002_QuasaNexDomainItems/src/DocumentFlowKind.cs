namespace QuasaNex.Domain.Items
{
    /// <summary>
    /// <para>Источники варианта рассмотрения документооборота</para>
    /// <para>- системы, в которых подготовлен вариант 
    /// рассмотрения документооборота;</para>
    /// </summary>
    public enum DocumentFlowKind
    {
        /// <summary>
        /// Сканированный документ
        /// </summary>
        ScanFlow,

        /// <summary>
        /// Контрагент ЭДО, Диадок
        /// </summary>
        DiadocFlow,

        /// <summary>
        /// Контрагент ЭДО, ФНС
        /// </summary>
        FnsFlow,

        /// <summary>
        /// Контрагент ЭДО, СБИС.
        /// </summary>
        SbisFlow
    }
}
