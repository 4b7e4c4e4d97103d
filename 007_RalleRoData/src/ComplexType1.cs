/*
 * An empty class with no members; its constructor does nothing.
 */
namespace RalleRo.Data
{
    public class ComplexType1
    {
        public ComplexType1()
        {
        }
    }
}
