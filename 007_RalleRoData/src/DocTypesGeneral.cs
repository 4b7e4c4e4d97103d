/*
 * Plain entity whose columns are all settable; only ParentId and StoragePeriod may be null.
 */
namespace RalleRo.Data
{
    /// <summary>
    /// General (own) document type; ParentId builds the type hierarchy.
    /// </summary>
    public class DocTypesGeneral
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Alias { get; set; }
        /// <summary>
        /// Null marks a type with no parent, a root of the hierarchy.
        /// </summary>
        public int? ParentId { get; set; }
        public string OuterHandbook { get; set; }
        public int ViewOrder { get; set; }
        public string Description { get; set; }
        public int TypeCode { get; set; }
        public int? StoragePeriod { get; set; }
    }
}
