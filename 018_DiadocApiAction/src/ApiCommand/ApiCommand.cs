/*
 * Base class for the API command classes. It copies the current auth token when built, checks that
 * a box can be reached, builds a signer XML from the loaded certificate, and passes errors on to
 * ApiError subscribers. Every call goes through DiadocInstance.CurrentApi. The derived command
 * classes reuse AuthToken and _logger from here.
 */
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Docflow;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DiadocApiAction.ApiCommand
{
    public class ApiCommand
    {
        /// <summary>
        /// Holds the title of the last box looked up by CheckClientId. It is a field so the catch
        /// block can name the organization. If GetBox fails, it stays null or keeps a title from an
        /// earlier call on this instance.
        /// </summary>
        private string boxTitle;
        public string AuthToken { get; set; }

        public event EventHandler<ApiErrorEventArgs> ApiError;

        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maps an HTTP status code to a Russian description, so 403 gives the Forbidden text.
        /// </summary>
        public Dictionary<int, string> HttpReturn = new Dictionary<int, string>() {
            {200,"(OK) - операция успешно завершена;"},
            {400,"(Bad Request) - данные в запросе имеют неверный формат или отсутствуют обязательные параметры;"},
            {401,"(Unauthorized) - в запросе отсутствует HTTP-заголовок Authorization, или в этом заголовке содержатся некорректные авторизационные данные;"},
            {403,"(Forbidden) - доступ к ящику с предоставленным авторизационным токеном запрещен, либо у пользователя нет доступа к запрашиваемому документу;"},
            {404,"(Not Found) - в указанном ящике нет сообщения с идентификатором messageId, либо в указанном сообщении нет сущности с идентификатором documentId;"},
            {405,"(Method not allowed) - используется неподходящий HTTP-метод;"},
            {409,"(Conflict) - формирование архива для данного документа невозможно;"},
            {500,"(Internal server error) - при обработке запроса возникла непредвиденная ошибка."}
        };

        public ApiCommand()
        {
            // The token is read only once, here. A later change to CurrentApi.AuthToken does not
            // reach this instance unless AuthToken is set again.
            AuthToken = DiadocInstance.CurrentApi.AuthToken;
        }

        /// <summary>
        /// Returns true only when listing organizations, reading the box and listing its document
        /// types all succeed. The document-type result is thrown away, so that call acts only as an
        /// access probe.
        /// </summary>
        public bool CheckClientId(string boxId = null)
        {
            try
            {
                OrganizationList orgs = DiadocInstance.CurrentApi.Api.GetMyOrganizations(AuthToken, true);
                // When no boxId is given, the first box of the first organization is used. If
                // there is none, boxId stays null and is passed on as it is.
                if (boxId == null) boxId = orgs.Organizations.FirstOrDefault()?.Boxes.FirstOrDefault()?.BoxId;
                boxTitle = DiadocInstance.CurrentApi.Api.GetBox(boxId).Title;
                DiadocInstance.CurrentApi.Api.GetDocumentTypesV2(AuthToken, boxId);
                return true;
            }
            catch (Exception ex)
            {
                // The kind of error is read from the exception text. Payment and access failures
                // show a warning, and any other failure is only logged. Every failure returns
                // false.
                if (ex.Message.Contains("PaymentRequired"))
                    MessageBox.Show($"Доступ к функционалу Диадок запрещён.\nНеобходима оплата тарифа АПИ.",
                                "Доступ запрещен", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                else if (ex.Message.Contains("Forbidden"))
                    MessageBox.Show($"Доступ пользователя к функционалу Диадок запрещён.\nНеобходимо проверить настройки организации {boxTitle} в Диадок.",
                                "Доступ запрещен", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                _logger.Error(ex);
                return false;
            }
        }

        internal
         (string Organization, string UserPosition, string UserName) GetCertificateSubject()
        {
            return
                    DiadocInstance.CurrentApi.GetCertificateUser();
        }
        /// <summary>
        /// Builds a Signer element that holds the Base64 certificate bytes and the electronic
        /// power-of-attorney settings. It then saves the element through a text writer into UTF-8
        /// bytes.
        /// </summary>
        internal byte[] GetUniversalSignerContetnt()
        {
            // Создания нового XML-Документа
            XDocument xDoc = new XDocument(new XDeclaration("1.0", "UTF-8", string.Empty));
            // Создание корневого элемента
            xDoc.Add(new XElement("Signer",
                                  new XAttribute("SignerStatus", 2),
                                  new XAttribute("SignatureType", 1),
                                  new XElement("Certificate",
                                               new XAttribute("CertificateBytes", Convert.ToBase64String(DiadocInstance.CurrentApi.ReadCertContent()))),
                                  new XElement("PowerOfAttorney",
                                               new XElement("Electronic",
                                                            new XAttribute("MethodOfProviding", 1),
                                                            new XElement("Storage",
                                                                         new XAttribute("UseDefault", true))))));

            return QuasaNex.Core.Classes.StreamClass.GetBytesFromTextWriter(w => xDoc.Save(w), Encoding.UTF8);
        }

        internal void RaiseDiadocApiError(ApiErrorEventArgs args)
        {
            // With no subscribers the event is null and the call does nothing.
            ApiError?.Invoke(this, args);
        }

    }
}
