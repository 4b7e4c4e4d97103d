using System.Collections.Generic;
using QuasaNex.Domain.Items.Security.User;

namespace QuasaNex.Domain.Items.Security.Context
{
    /// <summary>
    /// Описание роли (как бы ее структура в разрезе прав)
    /// </summary>
    public class RoleInfo
    {
        #region свойства

        /// <summary>
        /// Код роли
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Тип роли 
        /// </summary>
        public RoleType Type { get; set; }

        /// <summary>
        /// Several blocks can share one key. Nothing here orders or deduplicates them.
        /// </summary>
        public Dictionary<string, List<PermBlockInfo>> BlockDict { get; set; }
        #endregion
    }
}
