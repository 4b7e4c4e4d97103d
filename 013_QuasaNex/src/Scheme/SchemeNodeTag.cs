/*
 * Carries one SchemeNodeType value through a public read-write property.
 */
using QuasaNex.Domain.Items.Scheme;

namespace QuasaNex.Scheme
{
    public class SchemeNodeTag
    {
        public SchemeNodeType NodeType { get; set; }
    }
}
