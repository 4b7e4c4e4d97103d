/*
 * Holds a fixed array of Russian names of KIAS document kinds in KiasTypes, a public static field
 * that any caller can reassign; the constructor does nothing.
 */
namespace QuasaNex.Forms.KiasForm
{
    public class KiasOuterData
    {

        public static string[] KiasTypes = new[]
        {
            "Страховой акт",
            "Выписка по депозиту",
            "Банковская выписка",
            "Подтверждение о размещении депозита",
            "Платёжное поручение",
            "Платёжное требование",
            "Инкассовое поручение",
            "Платёжный ордер",
            "Банковский ордер"
        };

        public KiasOuterData()
        {
        }
    }
}
