using System;
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.Taxcom {
    public class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the main form on this STA thread; the call returns only when that form closes.
            Application.Run(new MainForm());
        }
    }
}
