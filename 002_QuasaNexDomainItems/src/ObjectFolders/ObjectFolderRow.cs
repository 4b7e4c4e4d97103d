/*
 * ObjectFolderRow describes a folder that can nest under a parent by ParentId, with a scope, an
 * optional object and user, a year and terms. Each ObjectDocsRow links one document-flow item to a
 * folder by ObjectFolderId, with an entry date and a remark.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.ObjectFolders
{
    public class ObjectDocsRow
    {
        public long Id { get; set; }

        public long DocFlowId { get; set; }

        public int ObjectFolderId { get; set; }

        public DateTime InDate { get; set; } 

        public string Remark { get; set; }

    }

    public class ObjectFolderRow
    {
        /// <summary>
        /// The constructor creates an empty document list, so a new folder never holds a null
        /// ListObjectDocs until someone assigns one.
        /// </summary>
        public ObjectFolderRow() { ListObjectDocs = new List<ObjectDocsRow>(); }
        public int Id { get; set; }

        public int? ParentId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public ObjectFolderScope ObjectScope { get; set; }

        public int? ObjectId { get; set; }

        public List<ObjectDocsRow> ListObjectDocs { get; set; }

        public int? UserId { get; set; }

        public SpecialProps Special { get; set; }

        public int Year { get; set; }

        public string AdditionalTerms { get; set; }
    }
}
