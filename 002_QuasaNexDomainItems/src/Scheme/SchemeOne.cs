using System;
using QuasaNex.Domain.Items.Scheme;

namespace QuasaNex.Domain.Items.Scheme
{
    /// <summary>
    /// Единичный элемент (схема его работы)
    /// </summary>
    public class SchemeOne
    {
        #region свойства
        /// <summary>
        /// Код схемы работы
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Наименование схемы работы
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Состав схемы
        /// </summary>
        public String XmlScheme { get; set; }
        /// <summary>
        /// Код сотрудника, создавшего схему
        /// </summary>
        public int MasterId { get; set; }
        /// <summary>
        /// Сотрудник, подписавший и создавший СРД
        /// </summary>
        public String MasterName { get; set; }
        /// <summary>
        /// Примечание
        /// </summary>
        public String Note { get; set; }
        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime SetSchemeDate { get; set; }
        /// <summary>
        /// Состояние
        /// </summary>
        public SetShemeStateEnum SetShemeState { get; set; }
        /// <summary>
        /// Вложенная версия схемы
        /// </summary>
        public Int32? ParentId { get; set; }
        /// <summary>
        /// Количество документов в схеме
        /// </summary>
        public Int32 DocCount { get; set; }
        #endregion
        /// <summary>
        /// A shallow copy, but every property is a value type or a string, so the copy shares
        /// nothing mutable with the original.
        /// </summary>
        public SchemeOne Clone()
        {
            return (SchemeOne) MemberwiseClone();
        }
    }
}
