// Starts the stand-in for the SBIS (Saby Docs) service (see SbisServer.cs):
// SbisService.exe [port] [folder]; without arguments both come from App.config (Port, StoreFolder, Host).
// The program reaches it through its system proxy: http_proxy=http://127.0.0.1:<port> (no_proxy=127.0.0.1,localhost).
using System;
using System.Configuration;
using System.Threading;

namespace SbisService
{
    static class Program
    {
        static void Main(string[] args)
        {
            var cfg = ConfigurationManager.AppSettings;
            int port = int.Parse(args.Length > 0 ? args[0] : cfg["Port"]);
            string store = args.Length > 1 ? args[1] : cfg["StoreFolder"];
            using (var server = new SbisServer(store, port, cfg["Host"] ?? "online.sbis.ru"))
            {
                server.Start();
                Console.WriteLine("SBIS stand-in (proxy) on http://127.0.0.1:{0}/, folder {1}, certificate to trust: {2}", port, store, server.CertificatePem);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
