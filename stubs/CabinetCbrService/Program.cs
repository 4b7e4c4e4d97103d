// Starts the stand-in for the Bank of Russia personal cabinet (see CabinetServer.cs):
// CabinetCbrService.exe [port] [folder]; without arguments both come from App.config (Port, StoreFolder).
using System;
using System.Configuration;
using System.Threading;

namespace CabinetCbrService
{
    static class Program
    {
        static void Main(string[] args)
        {
            var cfg = ConfigurationManager.AppSettings;
            int port = int.Parse(args.Length > 0 ? args[0] : cfg["Port"]);
            string store = args.Length > 1 ? args[1] : cfg["StoreFolder"];
            using (var server = new CabinetServer(store, port, cfg["Login"], cfg["Password"]))
            {
                server.Start();
                Console.WriteLine("Cabinet CBR stand-in on http://127.0.0.1:{0}/, folder {1}", port, store);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
