using System;

namespace QuasaNex.Domain.Items.Security.Logger
{
    /// <summary>
    /// One entry of the user action log: what was done, by whom, from which machine, and when.
    /// </summary>
    public class UserActionInfo
    {
        public UserActionType ActionType { get; set; }
        public string Comment { get; set; }
        public string AppUserName { get; set; }
        public string MachineName { get; set; }
        public string MachineUserName { get; set; }
        public string DomainName { get; set; }
        public string IpAddress { get; set; }
        public DateTime LogDateTime { get; set; }
    }
}
