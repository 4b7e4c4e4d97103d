/*
 * Turns status names from the document flow into Russian descriptions for display. The two static
 * lookups work independently. Each compares the input against a fixed set of names with ordinal
 * string equality. Any input that does not match, including null, gives an empty string.
 */
namespace QuasaNex.Upload
{
    internal class UploadHelper
    {
        /// <summary>
        /// Handles four roaming-notification names; "UnknownRoamingNotificationStatus" maps to a
        /// message that the client SDK is too old to read the response.
        /// </summary>
        public static string GetRoamingStatus(string input)
        {
            if (input == "RoamingNotificationStatusNone") return "Документ не роуминговый или без подтверждения доставки в роуминг";
            else if (input == "RoamingNotificationStatusSuccess") return "Документ с подтверждением успешной доставки в роуминг";
            else if (input == "RoamingNotificationStatusError") return "Документ с ошибкой доставки в роуминг";
            else if (input == "UnknownRoamingNotificationStatus")
                return "Неизвестное значение:" + " клиент использует устаревшую версию SDK и не может интерпретировать ответ";
            else return string.Empty;
        }

        /// <summary>
        /// Handles six revocation names, covering a revocation requested, received, accepted or
        /// rejected, plus none and unknown.
        /// </summary>
        public static string GetRevocationStatus(string input)
        {
            if (input == "UnknownRevocationStatus")
                return "Неизвестное значение:" + " клиент использует устаревшую версию SDK и не может интерпретировать ответ";
            else if (input == "RevocationStatusNone") return "Документ не аннулирован";
            else if (input == "RevocationIsRequestedByMe") return "Отправлено исходящее предложение об аннулировании документа";
            else if (input == "RequestsMyRevocation") return "Получено входящее предложение об аннулировании документа";
            else if (input == "RevocationAccepted") return "Документ аннулирован.";
            else if (input == "RevocationRejected")
                return "Получен или отправлен отказ от предложения об аннулировании документа";
            else return string.Empty;
        }
    }
}
