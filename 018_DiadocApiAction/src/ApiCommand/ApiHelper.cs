/*
 * Picks a DocumentType from a document's XML using its КНД attribute and an optional correction
 * number. Also holds Russian descriptions keyed by document status name.
 */
using Diadoc.Api.Proto;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DiadocApiAction.ApiCommand
{
    public class ApiHelper
    {

        /// <summary>
        /// Returns the default XmlSchfDopPrMarking in three cases: a КНД value that is not listed,
        /// a missing attribute, or any load or parse failure, which the empty catch swallows.
        /// </summary>
        public static DocumentType GetDiadocTypeFromXml(byte[] bytes)
        {
            DocumentType documentType = DocumentType.XmlSchfDopPrMarking;
            try
            {
                XDocument xdoc = XDocument.Load(new MemoryStream(bytes));
                // Descendants skips the root itself. So the code is taken from the first element
                // below the root that carries КНД, in document order.
                var knd = xdoc.Root
                              .Descendants()
                              .Where(w => w.Attributes().Any(a => a.Name == "КНД"))
                              ?.FirstOrDefault()
                              ?.Attribute("КНД")?.Value;
                // For the first two code pairs, a non-empty correction number switches the result
                // to the correction variant.
                var correct = xdoc.Root
                                  .Element("Документ")
                                  ?.Element("СвСчФакт")
                                  ?.Element("ИспрСчФ")
                                  ?.Attribute("НомИспрСчФ")
                                  ?.Value;
                // For example, КНД 1115131 with НомИспрСчФ="1" gives InvoiceCorrection, and with
                // the attribute absent or empty it gives Invoice. Codes 1175004, 1175007 and
                // 1115111 ignore the correction number.
                if (knd == "1115131" || knd == "1115125")
                    documentType = string.IsNullOrEmpty(correct) ? DocumentType.Invoice : DocumentType.InvoiceCorrection;
                else if (knd == "1115133" || knd == "1115127")
                    documentType = string.IsNullOrEmpty(correct) ? DocumentType.InvoiceCorrectionRevision : DocumentType.InvoiceCorrectionRevisionCorrection;
                else if (knd == "1175004")
                    documentType = DocumentType.XmlUniversalTransferDocument;
                else if (knd == "1175007")
                    documentType = DocumentType.XmlUniversalCorrectionDocument;
                else if (knd == "1115111")
                    documentType = DocumentType.XmlSchfDopPrMarking;
            }
            catch
            {
            }
            return documentType;
        }

        /// <summary>
        /// A static plain Dictionary shared by all callers, so it can be changed and is not
        /// synchronized. Keys are status names and values are their Russian descriptions.
        /// </summary>
        public static Dictionary<string, string> DocumentStatus = new Dictionary<string, string>()
        {
            {"NotRead","документ не прочитан"},
            {"NoRecipientSignatureRequest","документ без запроса ответной подписи"},
            {"WaitingForRecipientSignature","документ в ожидании ответной подписи"},
            {"WithRecipientSignature","документ с ответной подписью"},
            {"WithRecipientPartiallySignature","документ с ответной подписью с разногласиями"},
            {"WithSenderSignature","документ с подписью отправителя"},
            {"RecipientSignatureRequestRejected","документ с отказом от формирования ответной подписи"},
            {"WaitingForSenderSignature","документ, требующий подписания и отправки"},
            {"InvalidSenderSignature","документ с невалидной подписью отправителя, требующий повторного подписания и отправки"},
            {"InvalidRecipientSignature","документ с невалидной подписью получателя, требующий повторного подписания и отправки"},
            {"Approved","согласованный документ"},
            {"Disapproved","документ с отказом согласования"},
            {"WaitingForResolution","документ, находящийся на согласовании или подписи"},
            {"SignatureRequestRejected","документ с отказом в запросе подписи сотруднику"},
            {"Finished","документ с завершенным документооборотом"},
            {"HaveToCreateReceipt","требуется подписать извещение о получении"},
            {"NotFinished","документ с незавершенным документооборотом"},
            {"InvoiceAmendmentRequested","документ, по которому было запрошено уточнение"},
            {"RevocationIsRequestedByMe","документ, по которому было запрошено аннулирование"},
            {"RequestsMyRevocation","документ, по которому контрагент запросил аннулирование"},
            {"RevocationAccepted","аннулированный документ"},
            {"RevocationRejected","документ, запрос на аннулирование которого был отклонен"},
            {"RevocationApproved","документ, запрос на аннулирование которого был согласован"},
            {"RevocationDisapproved","документ с отказом согласования запроса на аннулирование"},
            {"WaitingForRevocationApprovement","документ, находящийся на согласовании запроса аннулирования"},
            {"NotRevoked","неаннулированный документ"},
            {"WaitingForProxySignature","документ в ожидании подписи промежуточного получателя"},
            {"WithProxySignature","документ с подписью промежуточного получателя"},
            {"InvalidProxySignature","документ с невалидной подписью промежуточного получателя, требующий повторного подписания и отправки"},
            {"ProxySignatureRejected","документ с отказом от формирования подписи промежуточным получателем"},
            {"WaitingForInvoiceReceipt","документ в ожидании получения извещения о получении счета-фактуры"},
            {"WaitingForReceipt","документ в ожидании получения извещения о получении"},
            {"RequestsMySignature","документ, по которому контрагент запросил подпись"},
            {"RoamingNotificationError","документ с ошибкой доставки в роуминге"}
        };
    }
}
