/*
 * Declares Win32 calls for bringing a window to the front and showing it, and PriorProcess, which
 * finds another running instance of this same executable.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DiadocCollation
{
    static class Program
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [STAThread]
        static void Main()
        {
        }

        /// <summary>
        /// Matches first on process name, then on the full executable path, so a program with the
        /// same name started from another folder is not returned. Returns null when no other
        /// instance is found.
        /// </summary>
        private static Process PriorProcess()
        {
            Process curr = Process.GetCurrentProcess();
            Process[] procs = Process.GetProcessesByName(curr.ProcessName);
            foreach (Process p in procs)
            {
                if ((p.Id != curr.Id) &&
                    (p.MainModule.FileName == curr.MainModule.FileName))
                    return p;
            }
            return null;
        }
        
    }
}
