/*
 * Holds a Guid Id and a Name for a background option.
 */
using System;

namespace QuasaNex.Domain.Items.CryptoProArchive.BackgroundService
{
    public class CpArchBackgroundOpts
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
