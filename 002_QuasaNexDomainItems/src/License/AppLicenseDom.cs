/*
 * Holds one loaded license record: its stored bytes in Gasolene, load date, source file name, info
 * text and previous activity date.
 */
using System;

namespace QuasaNex.Domain.Items.License
{
    public class AppLicenseDom
    {
        public int Id { get; set; }

        public byte[] Gasolene { get; set; }

        public DateTime LoadDate { get; set; }

        public string FileName { get; set; }

        public string Info { get; set; }

        public DateTime? PrevActivityDate { get; set; }
    }
}
