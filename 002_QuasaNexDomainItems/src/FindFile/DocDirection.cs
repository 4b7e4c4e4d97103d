using System;

namespace QuasaNex.Domain.Items.FindFile
{
    /// <summary>
    /// Направление документа
    /// </summary>
    [Flags]
    public enum DocDirection
    {
        /// <summary>
        /// Нет выбора
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Входящий документ
        /// </summary>
        Inbound = 1,

        /// <summary>
        /// Исходящий документ
        /// </summary>
        Outbound = 2,

        /// <summary>
        /// Внутренний документ
        /// </summary>
        Inner = 4,

        /// <summary>
        /// Без направления
        /// </summary>
        None = 8
    }
}
