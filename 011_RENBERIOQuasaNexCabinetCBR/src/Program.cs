/*
 * Console entry point: builds a Reglament from debug settings, routes its messages to the console
 * and prints the server's full message list as ids and titles.
 */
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
            Reglament reglament = new Reglament(Utils.dbgGetSettings());
            reglament.onSendMessage = Console.WriteLine;
            reglament.getAllMessages();
        }
    }
}
