/*
 * Editable row for an organization within a role: id, name, INN and KPP, with Check and
 * IsUseInRole kept as separate flags.
 */
using System;

namespace QuasaNex.Domain.Items.Security.Perm
{
    public class OrgInRoleEdit
    {
        #region свойства
        public int Id { get; set; }
        public Boolean Check { get; set; }
        public String Name { get; set; }
        public Boolean IsUseInRole { get; set; }
        #endregion
        public String Inn { get; set; }
        public String Kpp { get; set; }
    }
}
