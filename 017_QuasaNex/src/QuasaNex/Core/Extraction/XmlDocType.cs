/*
 * Lists document kinds with explicit values from 0 to 8. Each carries a Description attribute
 * holding its display label, which can be read through reflection via DescriptionAttribute.
 */
namespace QuasaNex.Core.Extraction
{
    public enum XmlDocType
    {
        /// <summary>
        /// None is 0, so default(XmlDocType) means no kind.
        /// </summary>
        [System.ComponentModel.Description("Нет")]
        None = 0,
        [System.ComponentModel.Description("УПД")]
        Upd = 1,
        [System.ComponentModel.Description("УПД - Титул покупателя")]
        UpdTitPok = 2,
        [System.ComponentModel.Description("УКД")]
        Ukd = 3,
        [System.ComponentModel.Description("УКД - Титул покупателя")]
        UkdTitPok = 4,
        [System.ComponentModel.Description("Акт")]
        Act = 5,
        [System.ComponentModel.Description("Накладная ТОРГ-12")]
        Torg12 = 6,
        [System.ComponentModel.Description("Счет-фактура")]
        Invoice = 7,
        // A bill for payment: the upload skips it like an unclassified document.
        [System.ComponentModel.Description("Счет")]
        Bill = 8
    }
}
