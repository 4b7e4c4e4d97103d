/*
 * Row tying a DepartmentGeneral (GeneralId) to AnotherId, with a byte TypeStorage code.
 */
namespace RalleRo.Data
{
    public class DepartmentLynx
    {
        public int Id { get; set; }
        public int GeneralId { get; set; }
        public int AnotherId { get; set; }
        public byte TypeStorage { get; set; }

        public virtual DepartmentGeneral DepartmentGeneral { get; set; }
    }
}
