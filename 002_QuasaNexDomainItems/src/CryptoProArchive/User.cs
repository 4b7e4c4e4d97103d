/*
 * A source system user with a super-user flag and per-storage claims. StorageClaims starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.CryptoProArchive
{
    public class User
    {
        public string SourceSystemId { get; set; }

        public string SourceSystemName { get; set; }
        public bool IsSuperUser { get; set; }

        public List<StorageClaim> StorageClaims { get; set; } = new List<StorageClaim>();
    }
}
