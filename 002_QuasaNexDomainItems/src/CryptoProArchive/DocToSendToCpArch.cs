/*
 * Carries one file for the CryptoPro Archive: its content, name and container name, signatures
 * keyed by string, storage, save type and archive date, and its flow, media and archive ids. Signs
 * has no initializer, so it stays null until it is set.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.CryptoProArchive
{
    public class DocToSendToCpArch
    {
        public string StorageId { get; set; }

        public string SaveType { get; set; }
        public DateTime ArchiveDate { get; set; }

        public string ContainerName { get; set; }

        public byte[] FileContent { get; set; }

        public Dictionary<string, byte[]> Signs { get; set; }

        public long DocflowId { get; set; }

        public Guid CpArchDocId { get; set; }

        public long MediaId { get; set; }
        public string FileName { get; set; }
    } 
}
