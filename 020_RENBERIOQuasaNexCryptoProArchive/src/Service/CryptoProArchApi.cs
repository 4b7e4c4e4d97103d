using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using QuasaNex.Core.Extensions;
using QuasaNex.Domain.Items.CryptoProArchive;

namespace RENBERIO.QuasaNex.CryptoProArchive.Service
{
    /// <summary>
    /// Документ, отправляемый в КриптоПро Архив из карточки
    /// </summary>
    public class DocCriteria
    {
        public long DocId { get; set; }
        public string DocName { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// API КриптоПро Архив, как его зовут формы: фабрика и запросы о состоянии, подписях и удалении контейнера
    /// </summary>
    public class CryptoProArchApi : CryptoProArchApiFactory
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public Task<(string guid, string errors)> SendDocToArch(DocCriteria criteria, byte[] fileContent, Dictionary<string, byte[]> signs)
            => SendDocToArch(criteria.DocName, criteria.FileName, fileContent, signs);

        /// <summary>
        /// Отправка контейнера без диалога: хранилище, вид сохранения и имя контейнера уже заданы в doc
        /// </summary>
        public async Task<(string guid, string errors)> SendContainer(DocToSendToCpArch doc)
        {
            try
            {
                using (var formContent = new MultipartFormDataContent())
                {
                    formContent.Add(new StringContent(doc.StorageId), "StorageId");
                    formContent.Add(new StringContent(doc.SaveType), "SaveType");
                    formContent.Add(new StringContent(doc.ContainerName), "ContainerName");
                    formContent.Add(new StreamContent(new MemoryStream(doc.FileContent)), "Content", doc.FileName);
                    foreach (var sign in doc.Signs)
                    {
                        var signContent = new StreamContent(new MemoryStream(sign.Value));
                        signContent.Headers.Add("Content-Type", "application/pkcs7-signature");
                        formContent.Add(signContent, "Signs", sign.Key);
                    }
                    var (data, err) = await Request(BuildHttpClient().PostAsync(Url + @"/document/content", formContent));
                    return (data?.Value<string>(), err);
                }
            }
            catch (Exception exp)
            {
                return (string.Empty, Fail("Ошибка при сохранении документа в КриптоПро Архив", exp));
            }
        }

        /// <summary>
        /// Статус контейнера
        /// </summary>
        public async Task<(ContainerStatus status, string errStr)> GetDocStatus(string docId)
        {
            try
            {
                var (data, err) = await Request(BuildHttpClient().GetAsync(Url + @"/document/" + docId));
                return (string.IsNullOrEmpty(err) ? (ContainerStatus)data["status"].Value<int>() : ContainerStatus.None, err);
            }
            catch (Exception exp)
            {
                return (ContainerStatus.None, Fail("Ошибка при получении статуса контейнера (ID = " + docId + ")", exp));
            }
        }

        /// <summary>
        /// Архив обогащенных подписей, если контейнер подготовлен; иначе текст ошибки со статусом
        /// </summary>
        public async Task<(byte[] data, string errors)> GetDocSignaturesIfStatusCorrect(string docId)
        {
            var (status, err) = await GetDocStatus(docId);
            if (!string.IsNullOrEmpty(err))
                return (null, err);
            if (status != ContainerStatus.Prepared)
                return (null, $"Контейнер (ID = {docId}) находится в статусе \"{status.GetDescription()}\", подписи не могут быть получены.");
            return await GetDocSignatures(docId);
        }

        public async Task<(bool result, string errors)> DeleteDocument(string docId)
        {
            try
            {
                var (data, err) = await Request(BuildHttpClient().DeleteAsync(Url + @"/document/" + docId));
                return (string.IsNullOrEmpty(err) && data?.Value<bool>() == true, err);
            }
            catch (Exception exp)
            {
                return (false, Fail("Ошибка при удалении документа из КриптоПро Архив (ID = " + docId + ")", exp));
            }
        }

        /// <summary>
        /// Ответ сервиса: data, либо текст из errorCode/errorDescription
        /// </summary>
        private static async Task<(JToken data, string errors)> Request(Task<HttpResponseMessage> request)
        {
            var response = await request;
            var jObjResponse = JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as JObject;
            if (jObjResponse == null)
                return (null, "Не удалось прочитать ответ");
            var errorCode = jObjResponse["errorCode"]?.Value<string>();
            var errorDescription = jObjResponse["errorDescription"]?.Value<string>();
            if (!string.IsNullOrEmpty(errorCode) || !string.IsNullOrEmpty(errorDescription))
                return (null, errorDescription + " (код:" + errorCode + ")");
            response.EnsureSuccessStatusCode();
            return (jObjResponse["data"], string.Empty);
        }

        private string Fail(string text, Exception exp)
        {
            var localErr = text + ":\n\n" + exp.Message;
            _logger.Error(exp, localErr);
            return localErr;
        }
    }
}
