using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Справочник типов документов СБИС
    /// </summary>
    public class SbisDocType
    {
        /// <summary>
        /// Ключ записи
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор Alias
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Идентификатор TypeName
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Идентификатор OrderNum
        /// </summary>
        public int OrderNum { get; set; }
    }
}
