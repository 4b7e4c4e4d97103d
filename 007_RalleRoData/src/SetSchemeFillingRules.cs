/*
 * One named rule under a SetScheme, with an InAction flag and a Tuning string.
 */
namespace RalleRo.Data
{
    public class SetSchemeFillingRules
    {
        public int Id { get; set; }
        public int SetSchemeId { get; set; }
        public string Name { get; set; }
        public bool InAction { get; set; }
        public string Tuning { get; set; }
    
        public virtual SetScheme SetScheme { get; set; }
    }
}
