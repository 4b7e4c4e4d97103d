using System;
using System.IO;
using Autofac;
using QuasaNex.Interface;
using RalleRo;
using SbisService;

namespace CryptoProArchive.Tests
{
    /// <summary>
    /// The SBIS stand-in over a copy of data/sbis, reached as the program reaches SBIS: through the system proxy
    /// (http_proxy), its certificate trusted by the test user; the licence service registered as the program does.
    /// </summary>
    public static class SbisFixture
    {
        public const string OrgInn = "7701234567", OrgKpp = "770101001", DocId = "5f0c2a9e-sbis-doc-1";
        public static readonly SbisServer Server;

        static SbisFixture()
        {
            var store = Path.Combine(TestUser.Root, "sbis");
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sbis");
            foreach (var file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(store, file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var port = TestUser.FreePort();
            Server = new SbisServer(store, port);
            Server.Start();
            TestUser.Trust(Server.CertificatePem);
            Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{port}");
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
            var builder = new ContainerBuilder();
            builder.RegisterModule<RalleRoActionModule>();
            ServiceLocator.SetContainer(builder);
        }
    }
}
