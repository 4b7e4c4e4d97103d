using System;
using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Основной справочник типов документов для внешних ПО
    /// </summary>
    public class GeneralDocType
    {
        /// <summary>
        /// Ключ записи
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Наименование родительского раздела
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// Краткое наименование
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Ссылка на родительский раздел
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// Наименование внешнего справочника
        /// </summary>
        public string OuterHandbook { get; set; }

        /// <summary>
        /// Порядок сортировки
        /// </summary>
        public int ViewOrder { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Тип
        /// </summary>
        public int TypeCode { get; set; }
        /// <summary>
        /// Stored separately from Name, Alias and ParentName; nothing here derives it from them, so
        /// it must be set on its own and can differ from them.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Срок хранения
        /// </summary>
        public int? StoragePeriod { get; set; }

        /// <summary>
        /// Срок хранения в годах
        /// </summary>
        public int? StoragePeriodYear { get; set; }
        /// <summary>
        /// Plain int that defaults to 0, and nothing in this class updates it, so 0 can mean either
        /// no documents or not yet counted.
        /// </summary>
        public int DocumentCount { get; set; }
    }
}
