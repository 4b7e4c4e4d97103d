namespace RalleRo.Data.Factories.Subject
{
    /// <summary>
    /// Наличие документа
    /// </summary>
    public enum SubjectPresence
    {
        /// <summary>
        /// 0 - Нет
        /// </summary>
        None = 0,
        /// <summary>
        /// 1 - Абонент QuasaNex и не абонент Диадока
        /// </summary>
        NonDiadoc = 1,
        /// <summary>
        /// 2 - Абонент QuasaNex и Диадока и Есть в Diadoc на обмене документами 
        /// </summary>
        Presence = 2,
        /// <summary>
        /// 3 - Абонент QuasaNex и Диадока и и не абонент СБиС (только если поиск ведетчя через метод поиска Diadoc/GetOrganizationByINNandKPP)
        /// </summary>
        NonSbis = 3,
        /// <summary>
        /// 4 - Необходимо добавить подразделение в Diadoc (только для диадока) для отправки документа 
        /// </summary>
        NeedAppendDiadoc = 4,
    }
}
