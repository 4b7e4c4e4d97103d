/*
 * Gathers machine, runtime and account facts as properties read on each access. The exception is
 * the four memory figures, which stay zero until RefreshMemoryInfo fills them from /proc/meminfo
 * when that file exists and from WMI otherwise. B2Uac answers the account questions from the
 * current Windows identity and the registry. Its elevation check gives the same answer as the
 * run-as-administrator check.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Principal;
using Microsoft.Win32;

namespace QuasaNex.Services.AppReport
{
    /// <summary>
    /// The machine facts the program report prints. Memory figures are in kilobytes, read from WMI
    /// (Win32_OperatingSystem) on Windows and from /proc/meminfo where there is no WMI.
    /// </summary>
    public class B2SysInfo
    {
        public static B2SysInfo Instance { get; } = new B2SysInfo();

        public string Os => Environment.OSVersion.VersionString;
        public string WindowsDirectory => Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        public bool Is64Bit => Environment.Is64BitOperatingSystem;
        public string MachineName => Environment.MachineName;
        public int ProcessorCount => Environment.ProcessorCount;
        public string UserName => Environment.UserDomainName + "\\" + Environment.UserName;
        /// <summary>
        /// The working set in bytes is divided by 1024, so 52428800 bytes reads as 51200.
        /// </summary>
        public long MemoryUsage => Process.GetCurrentProcess().WorkingSet64 / 1024;
        public ulong FreePhysicalMemory { get; private set; }
        public ulong FreeVirtualMemory { get; private set; }
        public ulong TotalPhysicalMemory { get; private set; }
        public ulong TotalVirtualMemory { get; private set; }

        /// <summary>The installed .NET Framework 4.x release by its registry Release number, or the runtime version.</summary>
        public string NetFrameworkFriendly
        {
            get
            {
                // The value is taken only when it comes back as an int; anything else, absence
                // included, falls to Environment.Version.
                var release = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", null) as int?;
                if (release == null) return Environment.Version.ToString();
                var names = new[] { (533320, "4.8.1"), (528040, "4.8"), (461808, "4.7.2"), (461308, "4.7.1"), (460798, "4.7"),
                    (394802, "4.6.2"), (394254, "4.6.1"), (393295, "4.6"), (379893, "4.5.2"), (378675, "4.5.1"), (378389, "4.5") };
                // The table runs from the highest release down, so the first threshold the value
                // reaches names the version: 461810 passes 461808 and reads 4.7.2. A value below
                // every threshold reads as 4.x with the number.
                return names.Where(n => release >= n.Item1).Select(n => n.Item2).FirstOrDefault() ?? "4.x (" + release + ")";
            }
        }

        public string RussianLangPackVersion =>
            Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\1049", "Version", null) as string;

        public void RefreshMemoryInfo()
        {
            if (File.Exists("/proc/meminfo"))
            {
                // Each line is split at the colon and the first word after it is parsed, so
                // "MemTotal: 8000000 kB" gives 8000000.
                var kb = File.ReadAllLines("/proc/meminfo").Select(l => l.Split(':'))
                    .ToDictionary(p => p[0], p => ulong.Parse(p[1].Trim().Split(' ')[0]));
                TotalPhysicalMemory = kb["MemTotal"];
                // MemAvailable is used where the file has it, MemFree otherwise. The virtual
                // figures add swap, so MemTotal 8000000 and SwapTotal 2000000 give 10000000.
                FreePhysicalMemory = kb.ContainsKey("MemAvailable") ? kb["MemAvailable"] : kb["MemFree"];
                TotalVirtualMemory = kb["MemTotal"] + kb["SwapTotal"];
                FreeVirtualMemory = FreePhysicalMemory + kb["SwapFree"];
                return;
            }
            // WMI reports these in kilobytes too; if several objects came back, the last one's
            // values would stay.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                foreach (ManagementObject os in searcher.Get())
                {
                    TotalPhysicalMemory = (ulong)os["TotalVisibleMemorySize"];
                    FreePhysicalMemory = (ulong)os["FreePhysicalMemory"];
                    TotalVirtualMemory = (ulong)os["TotalVirtualMemorySize"];
                    FreeVirtualMemory = (ulong)os["FreeVirtualMemory"];
                }
        }
    }

    /// <summary>
    /// The user's rights as the program report prints them (administrators group, elevation, UAC).
    /// </summary>
    public static class B2Uac
    {
        private static WindowsPrincipal Principal => new WindowsPrincipal(WindowsIdentity.GetCurrent());

        public static bool CheckUserInAdminGroup =>
            WindowsIdentity.GetCurrent().Groups?.Any(g => g.Value == "S-1-5-32-544") == true || CheckIsRunAsAdmin;

        public static bool CheckIsRunAsAdmin => Principal.IsInRole(WindowsBuiltInRole.Administrator);

        /// <summary>With UAC on, the administrator role shows in the token only when the process is elevated.</summary>
        public static bool CheckIsProcessElevated => CheckIsRunAsAdmin;

        /// <summary>
        /// UAC counts as on only when EnableLUA is an integer other than zero; a missing value
        /// reads as 0.
        /// </summary>
        public static bool CheckIsUacEnabled =>
            Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "EnableLUA", 0) is int v && v != 0;
    }
}
