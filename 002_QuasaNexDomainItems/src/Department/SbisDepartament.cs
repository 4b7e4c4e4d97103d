/*
 * Holds one department record: numeric and inner identifiers, code, owning subject id and an
 * optional parent department id.
 */
namespace QuasaNex.Domain.Items.Department
{
    public class SbisDepartament
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string InnerId { get; set; }
        public string Code { get; set; }
        public int SubjectId { get; set; }
        public int? ParentId { get; set; }
    }
}
