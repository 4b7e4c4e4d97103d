/*
 * Holds one licence row: Gasolene bytes with a file name, load time, info text and an optional
 * previous activity time.
 */
using System;

namespace RalleRo.Data
{
    public class AppLicense
    {
        public int Id { get; set; }
        public byte[] Gasolene { get; set; }
        public DateTime LoadDate { get; set; }
        public string FileName { get; set; }
        public string Info { get; set; }
        public DateTime? PrevActivityDate { get; set; }
    }
}
