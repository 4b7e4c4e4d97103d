/*
 * Index 0, 1 and 2 hold the word for the three count cases in that order, so each array keeps
 * exactly three entries. Where two cases share a word, such as in docGenStrings and foundStrings,
 * that form is repeated.
 */
namespace QuasaNex.Core.Classes
{
    /// <summary>
    /// Word forms for StringExtensions.Pluralize: for 1, for 2-4 and for 5 and more.
    /// </summary>
    public static class PluralizeData
    {
        public static readonly string[] docStrings = { "документ", "документа", "документов" };
        public static readonly string[] docGenStrings = { "документа", "документов", "документов" };
        public static readonly string[] razdStrings = { "раздел", "раздела", "разделов" };
        public static readonly string[] foundStrings = { "найден", "найдено", "найдено" };
        public static readonly string[] accessStrings = { "доступный", "доступных", "доступных" };
    }
}
