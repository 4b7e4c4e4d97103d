/*
 * Pairs a packet identifier with an optional timestamp.
 */
using System;

namespace QuasaNex.Domain.Items.MainTreeView
{
    public class DiadocPacketInfo
    {
        public string Id { get; set; }

        public DateTime? Datetime { get; set; }
    }
}
