/*
 * A receipt row under a DocFlow_CabinetCB record, with its string receipt id, receive and status
 * times, status text and message. The constructor starts CabinetCB_Files empty. Files point back
 * to their receipt through the nullable Receipts_Id, so a file can also exist with no receipt.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class CabinetCB_Receipt
    {
        public CabinetCB_Receipt()
        {
            CabinetCB_Files = new HashSet<CabinetCB_File>();
        }

        public long Id { get; set; }
        public long CabinetCB_Id { get; set; }
        public string Receipt_Id { get; set; }
        public DateTime? ReceiveTime { get; set; }
        public DateTime? StatusTime { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }

        public virtual ICollection<CabinetCB_File> CabinetCB_Files { get; set; }
        public virtual DocFlow_CabinetCB DocFlow_CabinetCB { get; set; }
    }
}
