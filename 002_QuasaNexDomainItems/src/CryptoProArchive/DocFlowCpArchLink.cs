/*
 * Links a document flow and a media item to a CryptoPro Archive document by Guid. RichardList is a
 * public field, not a property, and starts as an empty list of named byte contents.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.CryptoProArchive
{
    public class DocFlowCpArchLink
    {
        public long Id { get; set; }

        public long DocFlowId { get; set; }

        public Guid CpArchDocId { get; set; }

        public long MediaId { get; set; }

        public List<(string containerName, byte[] content)> RichardList = new List<(string, byte[])>();
    }
}
