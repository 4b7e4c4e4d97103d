using QuasaNex.Domain.Items.DocFlow;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Соответствия типов документов
    /// </summary>
    public class DocumentTypesLynx
    {
        /// <summary>
        /// Ключ записи в справочнике
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор в общем справочнике (docTypes)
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
        /// <summary>
        /// Not part of the mapping itself; a new mapping defaults to false until set explicitly.
        /// </summary>
        public bool Checked { get; set; }
    }
}
