/*
 * An act record that extends ArchiveFlow with a description, a user, act content and cancellation
 * fields (flag, time, user and reason). Its ArchiveFlow property returns the same object typed as
 * the base.
 */
using System;

namespace RalleRo.Data
{
    public class ArchiveAnnihilAct : ArchiveFlow
    {
        public string Description { get; set; }
        public int? UserId { get; set; }
        public bool IsCancel { get; set; }
        public DateTime? CancelDate { get; set; }
        public string ActContent { get; set; }
        public int? CancelUserId { get; set; }
        public string CancelReason { get; set; }

        public ArchiveFlow ArchiveFlow => this;
    }
}
