/*
 * Plain entity of four settable columns; OrderNum is an int and defaults to zero.
 */
namespace RalleRo.Data
{
    /// <summary>
    /// SBIS document type.
    /// </summary>
    public class DocTypesSbis
    {
        public int Id { get; set; }
        public string Alias { get; set; }
        public string TypeName { get; set; }
        public int OrderNum { get; set; }
    }
}
