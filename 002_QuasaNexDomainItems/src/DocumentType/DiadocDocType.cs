using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Справочник типов документов Diadoc
    /// </summary>
    public class DiadocDocType
    {
        /// <summary>
        /// Ключ записи
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Идентификатор Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Идентификатор DisplayTitle
        /// </summary>
        public string DisplayTitle { get; set; }
    }
}
