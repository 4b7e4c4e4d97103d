// Starts the stand-in for the Taxcom exchange service (see TaxcomServer.cs):
// TaxcomService.exe [port] [folder]; without arguments both come from App.config (Port, StoreFolder).
using System;
using System.Configuration;
using System.Threading;

namespace TaxcomService
{
    static class Program
    {
        static void Main(string[] args)
        {
            var cfg = ConfigurationManager.AppSettings;
            int port = int.Parse(args.Length > 0 ? args[0] : cfg["Port"]);
            string store = args.Length > 1 ? args[1] : cfg["StoreFolder"];
            using (var server = new TaxcomServer(store, port, cfg["Login"], cfg["Password"], int.Parse(cfg["PageSize"] ?? "100")))
            {
                server.Start();
                Console.WriteLine("Taxcom stand-in on http://127.0.0.1:{0}/, folder {1}", port, server.Store);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
