using System.ComponentModel.DataAnnotations;
using QuasaNex.Domain.Items.DocFlow;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Соответствия подразделений
    /// </summary>
    public class DepartLynx
    {
        /// <summary>
        /// Ключ записи в справочнике
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор в общем справочнике (Departments)
        /// </summary>
        public int GeneralId { get; set; }

        /// <summary>
        /// Идентификатор во внешнем справочнике
        /// </summary>
        public int AnotherId { get; set; }

        /// <summary>
        /// Название во внешнем справочнике
        /// </summary>
        public string AnotherName { get; set; }

        /// <summary>
        /// Тип внешнего справочника
        /// </summary>
        public FlowType TypeStorage { get; set; }
    }
}
