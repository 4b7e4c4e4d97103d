namespace RalleRo.Data
{
    /// <summary>
    /// Link of a general document type to an operator's type; TypeStorage tells which operator
    /// table AnotherId points into.
    /// </summary>
    public class DocTypesLynx
    {
        public int Id { get; set; }
        public int GeneralId { get; set; }
        public int AnotherId { get; set; }
        public byte TypeStorage { get; set; }
    }
}
