using System;

namespace QuasaNex.Domain.Items.Security.Logger
{
    /// <summary>
    /// Filter of the user action log; empty values do not filter.
    /// </summary>
    public class UserActionLogCriteria
    {
        public int? ActionType { get; set; }
        public string AppUserName { get; set; }
        public string IpAddress { get; set; }
        public string DomainName { get; set; }
        public string MachineName { get; set; }
        public string MachineUserName { get; set; }
        public string Comment { get; set; }
        public DateTime? StartLogDateTime { get; set; }
        public DateTime? EndLogDateTime { get; set; }
    }
}
