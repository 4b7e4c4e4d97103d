using System.Security.Principal;

namespace RalleRo.Data.Factories.FactAssociationDocFlow
{
    /// <summary>
    /// Способ сопоставления размещения
    /// </summary>
    public enum SetShemeEqualDoc
    {
        /// <summary>
        /// Равно
        /// </summary>
        Equal = 0,
        /// <summary>
        /// Увеличить
        /// </summary>
        More = 1,
        /// <summary>
        /// Уменьшить
        /// </summary>
        Less = 2,
        /// <summary>
        /// Нет документов
        /// </summary>
        None = 3
    }
}
