/*
 * A source system with a string Id and a Name.
 */
namespace QuasaNex.Domain.Items.CryptoProArchive
{
    public class SourceSystem
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
