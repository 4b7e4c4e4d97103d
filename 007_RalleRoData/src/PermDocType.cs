/*
 * Join row tying one PermMultiBlock to one DocTypesGeneral through two non-nullable ids.
 */
namespace RalleRo.Data
{
    public class PermDocType
    {
        public int Id { get; set; }
        public int PermMultiBlockId { get; set; }
        public int DocTypeId { get; set; }
    
        public virtual DocTypesGeneral DocTypesGeneral { get; set; }
        public virtual PermMultiBlock PermMultiBlock { get; set; }
    }
}
