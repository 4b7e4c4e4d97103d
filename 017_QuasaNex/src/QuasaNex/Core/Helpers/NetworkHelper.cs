using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace QuasaNex.Core.Helpers
{
    /// <summary>
    /// Network facts about this machine, for the user action log.
    /// </summary>
    public static class NetworkHelper
    {
        /// <summary>
        /// The first IPv4 address of an active non-loopback interface, or null when there is none.
        /// </summary>
        public static string GetLocalIpAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
        }
    }
}
