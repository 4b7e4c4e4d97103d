/*
 * Parses an API error text into named parts each time Message is set, and looks up a Russian
 * description of the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DiadocApiAction.ApiCommand
{
    public class ApiErrorEventArgs : EventArgs
    {
        #region Поля
        private string message;
        #endregion

        #region Свойства
        /// <summary>
        /// Setting Message parses it again at once, so the derived properties always match the
        /// latest text. A null Message makes Split throw.
        /// </summary>
        public string Message
        {
            get => message;
            set
            {
                message = value;
                SetData();
            }
        }

        private void SetData()
        {
            DiadocErrorCode = GetSelfPart(nameof(DiadocErrorCode));
            AdditionalMessage = GetSelfPart(nameof(AdditionalMessage));
            StatusCode = GetSelfPart(nameof(StatusCode));
            // When StatusCode is null or has no matching key, Display stays null.
            Display = HttpStringReturn.FirstOrDefault(f => f.Key == StatusCode).Value;
        }

        public string DiadocErrorCode { get; set; }
        public string AdditionalMessage { get; set; }
        public string StatusCode { get; set; }
        public string Display { get; set; }
        #endregion

        /// <summary>
        /// Splits the text on commas and takes the first piece whose trimmed start matches the part
        /// name, ignoring case. It then strips "Name=" and trims. For example,
        /// "StatusCode=Forbidden, DiadocErrorCode=X" gives StatusCode "Forbidden". A missing part
        /// yields null.
        /// </summary>
        private string GetSelfPart(string part) =>
            Message.Split(',').FirstOrDefault(f => f.Trim().StartsWith(part, true, System.Globalization.CultureInfo.CurrentCulture))?.Replace(part + "=", string.Empty).Trim();

        /// <summary>
        /// Keys are status phrases in the form StatusCode holds them.
        /// </summary>
        public Dictionary<string, string> HttpStringReturn = new Dictionary<string, string>() {
            {"OK","(200) - операция успешно завершена;"},
            {"Bad Request","(400) - данные в запросе имеют неверный формат или отсутствуют обязательные параметры;"},
            {"Unauthorized","(401) - в запросе отсутствует HTTP-заголовок Authorization, или в этом заголовке содержатся некорректные авторизационные данные;"},
            {"Forbidden","(403) - доступ к ящику с предоставленным авторизационным токеном запрещен, либо у пользователя нет доступа к запрашиваемому документу;"},
            {"Not Found","(404) - в указанном ящике нет сообщения с идентификатором messageId, либо в указанном сообщении нет сущности с идентификатором documentId;"},
            {"Method not allowed","(405) - используется неподходящий HTTP-метод;"},
            {"Conflict","(409) - формирование архива для данного документа невозможно;"},
            {"Internal server error","(500) - при обработке запроса возникла непредвиденная ошибка."}
        };
    }
}
