using System;
using System.Windows.Forms;
using RENBERIO.QuasaNex.CabinetCBR.Classes;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    static class Program
    { 
        // Просто запускает класс
        [STAThread]
        static void Main()
        {
            // No onSendMessage is set here, so getAllMessages output is dropped.
            Reglament reglament = new Reglament(Utils.dbgGetSettings());
            reglament.getAllMessages();
        }
    }
}
