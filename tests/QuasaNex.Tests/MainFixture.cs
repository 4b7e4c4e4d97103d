using System.Collections.Concurrent;
using Autofac;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Interface;
using QuasaNex.Services.Tag;
using RalleRo;
using RalleRo.Data;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.Security;
using Xunit;

// One database for the whole assembly: the tests share it and the static SecContext.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuasaNex.Tests
{
    /// <summary>
    /// The main program's start as far as these pieces need it: new user settings, a new database (App.config:
    /// safekeep_main_tests) made and seeded anew, the default admin signed in, and the services
    /// registered as Program.Main registers them.
    /// </summary>
    public sealed class MainFixture
    {
        public MainFixture()
        {
            // The user's settings file (LocalSettings) goes to a folder of the tests' own, made anew.
            var settings = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "safekeep_main_tests_settings");
            if (System.IO.Directory.Exists(settings)) System.IO.Directory.Delete(settings, true);
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings);
            using (var db = new SafeKeepEntities())
                if (db.Database.Exists()) db.Database.Delete();
            DbInfoFactory.GetDbVersion();
            new LoginFactory().LoginAsDefaultAdmin(out var admin);
            SecContext.InitSecContext(SecContext.Build(null, new ConcurrentDictionary<int, RoleInfo>(), admin));
            var builder = new ContainerBuilder();
            builder.RegisterModule<RalleRoActionModule>();
            builder.RegisterType<TagDocumentService>().As<ITagDocumentService>();
            ServiceLocator.SetContainer(builder);
        }
    }

    [CollectionDefinition("main")]
    public class MainCollection : ICollectionFixture<MainFixture> { }
}
