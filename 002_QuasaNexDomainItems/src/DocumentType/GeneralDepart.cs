using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.DocumentType
{
    /// <summary>
    /// Основной справочник подразделений
    /// </summary>
    public class GeneralDepart
    {
        /// <summary>
        /// Ключ записи
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор субъекта
        /// </summary>
        public int SubjectId { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Наименование родительского узла
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// Краткое наименование
        /// </summary>
        public string Alias { get; set; }
        
        /// <summary>
        /// Ссылка на родительское подразделение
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
        /// связка документа FlowAttitude
        /// </summary>
        public short FlowAttitude { get; set; }

    }
}
