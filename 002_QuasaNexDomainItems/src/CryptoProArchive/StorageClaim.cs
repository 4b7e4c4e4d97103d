using System.Collections.Generic;

namespace QuasaNex.Domain.Items.CryptoProArchive
{
    /// <summary>
    /// A storage, by Id and Name, with the claims held on it; Claims starts empty.
    /// </summary>
    public class StorageClaim
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<string> Claims { get; set; } = new List<string>();
    }
}
