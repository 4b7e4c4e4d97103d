using RENBERIO.QuasaNex.CabinetCBR.Classes;
using System;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs one unfiltered message fetch with the settings from Utils. The form is never
            // shown.
            Reglament reglament = new Reglament(Utils.dbgGetSettings());

            reglament.getAllMessages();
        }
    }
}
