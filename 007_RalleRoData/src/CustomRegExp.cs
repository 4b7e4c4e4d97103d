/*
 * A named regular expression with a short Target code, extra terms text, a default flag and an
 * optional User.
 */
namespace RalleRo.Data
{
    public class CustomRegExp
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string RegExp { get; set; }
        public short Target { get; set; }
        public int? UserId { get; set; }
        public bool IsDefault { get; set; }
        public string AdditionalTerms { get; set; }

        public virtual User User { get; set; }
    }
}
