/*
 * Entity for an application user: login and name strings, a type, two flags and seven collections
 * of rows that refer to the user. The constructor starts all seven empty, and roles come through
 * UserRole rows.
 */
namespace RalleRo.Data
{
    using System.Collections.Generic;
    
    public class User
    {
        public User()
        {
            // No Equals override is declared, so each HashSet keeps two distinct objects with
            // equal ids and drops only a repeat of the same instance.
            this.UserRole = new HashSet<UserRole>();
            this.NomenclatureStory = new HashSet<NomenclatureStory>();
            this.UserSetting = new HashSet<UserSetting>();
            this.DocFlow = new HashSet<DocFlow>();
            this.ObjectFolders = new HashSet<ObjectFolders>();
            this.CustomRegExps = new HashSet<CustomRegExp>();
            this.DocFlows = new HashSet<DocFlow>();
        }
    
        public int ID { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string FirstName { get; set; }
        public string PatrName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Comment { get; set; }
        public int UserType { get; set; }
        public bool Enabled { get; set; }
        public bool DomainUser { get; set; }

        public virtual ICollection<UserRole> UserRole { get; set; }
        public virtual ICollection<NomenclatureStory> NomenclatureStory { get; set; }
        public virtual ICollection<UserSetting> UserSetting { get; set; }
        /// <summary>
        /// DocFlow and DocFlows are separate collections of the same type; adding to one leaves the
        /// other unchanged.
        /// </summary>
        public virtual ICollection<DocFlow> DocFlow { get; set; }
        public virtual ICollection<ObjectFolders> ObjectFolders { get; set; }
        public virtual ICollection<CustomRegExp> CustomRegExps { get; set; }
        public virtual ICollection<DocFlow> DocFlows { get; set; }
    }
}
