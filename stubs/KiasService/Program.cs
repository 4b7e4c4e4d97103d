// Starts the stand-in for the KIAS document service (see KiasServer.cs):
// KiasService.exe [port] [folder]; without arguments both come from App.config (Port, StoreFolder).
using System;
using System.Configuration;
using System.Threading;

namespace KiasService
{
    static class Program
    {
        static void Main(string[] args)
        {
            var cfg = ConfigurationManager.AppSettings;
            int port = int.Parse(args.Length > 0 ? args[0] : cfg["Port"]);
            using (var server = new KiasServer(args.Length > 1 ? args[1] : cfg["StoreFolder"], port))
            {
                server.Start();
                Console.WriteLine("KIAS stand-in on http://127.0.0.1:{0}/, folder {1}", port, server.Store);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
