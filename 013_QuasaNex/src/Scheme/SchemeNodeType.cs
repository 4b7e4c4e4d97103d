/*
 * Scheme node kinds: Normal or File.
 */
namespace QuasaNex.Scheme
{
    public enum SchemeNodeType
    {
        Normal = 0,
        File = 1
    }
}
