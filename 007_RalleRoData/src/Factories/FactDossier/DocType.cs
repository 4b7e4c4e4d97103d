namespace RalleRo.Data.Factories.FactDossier
{
    /// <summary>
    /// Тип документа
    /// </summary>
    public enum DocType
    {
        /// <summary>
        /// НеформализованныйДокумент
        /// </summary>
        Nonformalized = 1,
        /// <summary>
        /// СчетФактура
        /// </summary>
        Invoice = 2,
        /// <summary>
        /// ТОРГ12
        /// </summary>
        Torg12 = 4,
        /// <summary>
        /// ИсправлениеСчетаФактуры
        /// </summary>
        InvoiceRevision = 5,
        /// <summary>
        /// КорректировочныйСчетФактуры
        /// </summary>
        InvoiceCorrection = 6,
        /// <summary>
        /// КорректировкаСчетаФактуры
        /// </summary>
        InvoiceCorrectionRevision = 7,
        /// <summary>
        /// АктВыполненныхРабот
        /// </summary>
        AcceptanceCertificate = 8,
        /// <summary>
        /// СчетНаОплату
        /// </summary>
        ProformaInvoice = 9,
        /// <summary>
        /// Прайс
        /// </summary>
        PriceList = 12,
        /// <summary>
        /// СоглашениеОПрайсе
        /// </summary>
        PriceListAgreement = 13,
        /// <summary>
        /// АктСверки
        /// </summary>
        ReconciliationAct = 15,
        /// <summary>
        /// Договор
        /// </summary>
        Contract = 16,
        /// <summary>
        /// ПриложениеКДоговору
        /// </summary>
        ServiceDetails = 18,
        /// <summary>
        /// ДополнительноеСоглашение
        /// </summary>
        SupplementaryAgreement = 19,
        /// <summary>
        /// УПД
        /// </summary>
        UniversalTransferDocument = 20,
        /// <summary>
        /// Исправлениедокумента
        /// </summary>
        UniversalTransferDocumentRevision = 21,
        /// <summary>
        /// Универсальныйкорректировочныйдокумент
        /// </summary>
        UniversalCorrectionDocument = 22,
        /// <summary>
        /// Исправлениеуниверсальногокорректировочногодокумента
        /// </summary>
        UniversalCorrectionDocumentRevision = 23,
        /// <summary>
        /// Накладная
        /// </summary>
        Torg2 = 26,
        /// <summary>
        /// ТранспортнаяНакладная
        /// </summary>
        Waybill = 28,
        /// <summary>
        /// Доверенность
        /// </summary>
        PowerOfAttorney = 29,
        /// <summary>
        /// Письмо
        /// </summary>
        Letter = 30,
        /// <summary>
        /// Неопределен
        /// </summary>
        Unknown = 31,
        /// <summary>
        /// Договорнаосновесчетфактуры
        /// </summary>
        ContractInvoice = 50,
        /// <summary>
        /// Договорнаосновелицензии
        /// </summary>
        ContractLicense = 51
    }
}
