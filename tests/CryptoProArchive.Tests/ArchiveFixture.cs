using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using CryptoProArchiveService;
using QuasaNex.Core;

namespace CryptoProArchive.Tests
{
    /// <summary>
    /// The tests' user: settings and certificate stores in a temporary XDG_CONFIG_HOME.
    /// </summary>
    public static class TestUser
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "cpa-tests-" + Guid.NewGuid().ToString("N"));

        static TestUser() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "home"));

        /// <summary>Adds a certificate to the user's trusted roots (Mono's cert-sync).</summary>
        public static void Trust(string pemFile) => Run("cert-sync", $"--user \"{pemFile}\"");

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static void Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }
    }

    /// <summary>
    /// The CryptoPro Archive stand-in over a temporary folder with one storage, and a self-signed client certificate
    /// trusted and saved in the user's settings as the program's options dialog does.
    /// </summary>
    public static class ArchiveFixture
    {
        public static readonly X509Certificate2 Cert;
        public static readonly ArchiveServer Server;

        static ArchiveFixture()
        {
            var root = TestUser.Root;
            Directory.CreateDirectory(Path.Combine(root, "cpa", "storages", "main"));
            TestUser.Run("makecert", $"-r -a sha256 -n \"CN=CryptoPro Archive client\" -sv \"{root}/client.pvk\" \"{root}/client.cer\"");
            Cert = new X509Certificate2(Path.Combine(root, "client.cer"));
            File.WriteAllText(Path.Combine(root, "client.pem"), "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(Cert.RawData, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            TestUser.Trust(Path.Combine(root, "client.pem"));
            var my = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            my.Open(OpenFlags.ReadWrite);
            my.Add(Cert);
            my.Close();

            var port = TestUser.FreePort();
            Server = new ArchiveServer(Path.Combine(root, "cpa"), port);
            Server.Start();
            LocalSettings.Instance.CryptoProArchApiUrl = $"http://127.0.0.1:{port}/api";
            LocalSettings.Instance.CryptoProArchApiCertSerial = Cert.SerialNumber;
        }
    }
}
