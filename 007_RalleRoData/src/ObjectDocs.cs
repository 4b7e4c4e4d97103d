/*
 * Join row placing one DocFlow in one ObjectFolders folder; both ids and InDate are non-nullable,
 * so each row has them.
 */
namespace RalleRo.Data
{
    using System;
    
    public class ObjectDocs
    {
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public int ObjectFolderId { get; set; }
        public System.DateTime InDate { get; set; }
        public string Remark { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual ObjectFolders ObjectFolders { get; set; }
    }
}
