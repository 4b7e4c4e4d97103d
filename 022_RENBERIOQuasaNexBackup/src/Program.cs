using System;
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.Backup
{
    internal static class Program
    {
        /// <summary>
        /// Backup and restore of the archive database as a program of its own: BackupForm is its
        /// window, and Файл > Выход closes it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BackupForm());
        }
    }
}
