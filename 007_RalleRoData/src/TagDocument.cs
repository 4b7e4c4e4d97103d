/*
 * Entity for one tag definition with a name, an int type and a system flag; its TagRelDocument
 * rows attach it to documents, and that collection starts empty.
 */
namespace RalleRo.Data
{
    using System.Collections.Generic;
    
    public class TagDocument
    {
        public TagDocument()
        {
            this.TagRelDocument = new HashSet<TagRelDocument>();
        }
    
        public long Id { get; set; }
        public string TagName { get; set; }
        public int TagType { get; set; }
        public bool IsSystem { get; set; }
    
        public virtual ICollection<TagRelDocument> TagRelDocument { get; set; }
    }
}
