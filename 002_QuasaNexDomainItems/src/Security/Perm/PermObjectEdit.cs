/*
 * Links a permission block, by PermBlockId, to one object id stored as a long; PermBlockEdit.Clone
 * copies all three fields.
 */
using System;

namespace QuasaNex.Domain.Items.Security.Perm
{
    [Serializable]
    public class PermObjectEdit
    {
        #region свойства
        public int Id { get; set; }
        public long ObjectId { get; set; }
        public int PermBlockId { get; set; }
        #endregion
    }
}
