using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Справочник бд СБИС
    /// </summary>
    public class SbisDepart
    {
        /// <summary>
        /// Ключ записи
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Имя подразделения
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Внутренний ID
        /// </summary>
        public string InnerId { get; set; }

        /// <summary>
        /// Код подразделения
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Идентификатор субъекта
        /// </summary>
        public int SubjectId { get; set; }

        /// <summary>
        /// Идентификатор головного подразделения
        /// </summary>
        public int? ParentId { get; set; }
    }
}
