/*
 * Flat log row with no navigation: action type, machine, domain, address and app user strings, a
 * comment, and a non-nullable LogDateTime that reads DateTime.MinValue when unset.
 */
namespace RalleRo.Data
{
    using System;
    
    public class UserActionLog
    {
        public long Id { get; set; }
        public int ActionType { get; set; }
        public string MachineUserName { get; set; }
        public string MachineName { get; set; }
        public string DomainName { get; set; }
        public string IpAddress { get; set; }
        public string AppUserName { get; set; }
        public System.DateTime LogDateTime { get; set; }
        public string Comment { get; set; }
    }
}
