/*
 * Kinds of navigation tree nodes, from Year and Quarter groupings to organizations, bags and Bank
 * of Russia letters.
 */
namespace QuasaNex.Forms.NavTree
{
    public enum NavTreeNodeType
    {
        None = 0,
        Year = 1,
        Quarter = 2,
        Organization = 3,
        CounterAgent = 4,
        LastLoaded = 5,
        Packet = 6,
        Department = 7,
        Portfolio = 8,
        Schoolbag = 9,
        Simplebag = 10,
        BankRossiiLetters = 11
    }
}
