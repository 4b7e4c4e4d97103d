/*
 * Runs two programs in process on their own database: the background mission program, by invoking
 * its assembly entry point with a task name, and ClientEdo, which loads document folders and reads
 * text from bytes. The static constructor drops the database if it exists and then calls
 * DbInfoFactory.GetDbVersion before any test touches data. Both tests write into one temporary
 * folder per run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using AppBackgroundMission;
using ClientEdoCom;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Forms.Other.BackgroundTask;
using RalleRo.Data;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Tasks;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// Programs 003 (AppBackgroundMission) and 001 (ClientEdoCom) on their own database (App.config:
    /// safekeep_programs_tests), made and seeded anew.
    /// </summary>
    public class ProgramsTests
    {
        /// <summary>
        /// A new Guid per run keeps runs from sharing files.
        /// </summary>
        private static readonly string Temp = Path.Combine(Path.GetTempPath(), "programs-tests-" + Guid.NewGuid().ToString("N"));

        static ProgramsTests()
        {
            using (var db = new SafeKeepEntities())
                if (db.Database.Exists()) db.Database.Delete();
            DbInfoFactory.GetDbVersion();
        }

        [Fact]
        public void BackgroundMission_RunsTheNamedTask_AndRecordsTheRun()
        {
            // The Diadoc stand-in's store of tests/Diadoc.Tests; the organization's profile holds the API key.
            var source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "Diadoc.Tests", "store"));
            var store = Path.Combine(Temp, "diadoc");
            Directory.CreateDirectory(store);
            // Only the top-level files are copied, so the source store in the sibling test project
            // stays unchanged.
            foreach (var file in Directory.GetFiles(source)) File.Copy(file, Path.Combine(store, Path.GetFileName(file)));
            // The variable stays set for the rest of the process.
            Environment.SetEnvironmentVariable("DIADOC_STUB_STORE", store);
            new ProfileFactory().SetProfile(new ProfileSubject { Inn = "7700000001", Kpp = "770001001", ShortName = "ООО Альфа", DiadocApiKey = "test-client-id" });
            LocalSettings.Instance.CurrentProfileInn = "7700000001";
            // The task is stored as XML under the name the command line then passes with -m.
            var item = new TaskFormItem { Name = "night", InitType = "1", Login = "ivanov@alfa.ru", Password = "x" };
            item.DiadocBoxes.Add(("aaaa@diadoc.ru", "ООО Альфа"));
            new BackgroundTaskFactory().SetTask(new BackgroundTaskDom { TaskName = "night", TaskXml = item.ToXml() });

            // Invokes the program's Main as from the command line, in this process, so it uses
            // this process's configuration, settings and environment.
            typeof(RunMission).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-m", "night" } });

            // Signed in and recorded as a finished run; no licence for the organization stops the box's download.
            var run = Assert.Single(new DiadocMissionFactory().GetActiveMissionList());
            Assert.Equal(("AppBackgroundMission", MissionType.DiadocUnloading, false), (run.Application, run.MissionType, run.InAction));
            Assert.Contains("--- ошибка", run.ResultInfo);
        }

        [Fact]
        public void ClientEdo_LoadsDiadocFolders_AndReadsText()
        {
            // The folder holds DCinfo.b2l, describing the document and naming its file, plus that
            // file; an empty sibling folder is added too.
            var folder = Path.Combine(Temp, "edo", "Акт 15");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "DCinfo.b2l"), @"<Document>
  <Organization><INN>7700000001</INN><KPP>770001001</KPP><Name>ООО Альфа</Name></Organization>
  <Counteragent><INN>7700000002</INN><KPP>770201001</KPP><Name>ООО Бета</Name></Counteragent>
  <Type>Nonformalized</Type><Direction>Outbound</Direction><Filename>акт.txt</Filename><DocumentNumber>15</DocumentNumber>
</Document>");
            File.WriteAllText(Path.Combine(folder, "акт.txt"), "Акт сверки");
            Directory.CreateDirectory(Path.Combine(Temp, "edo", "пустая"));
            var com = new ClientEdo();

            // LoadDocuments returns the number loaded: the empty folder adds nothing, so the count
            // is one.
            Assert.Equal(1, com.LoadDocuments(Path.Combine(Temp, "edo"), true));
            // The stored flow carries the counteragent name taken from DCinfo.b2l.
            Assert.Equal("ООО Бета", Assert.Single(new DiadocFlowFactory().GetDiadocFlowList(0)).CounterAgent);
            // ReadText picks how to read the bytes by the extension passed in.
            Assert.Contains("Акт сверки", com.ReadText(Encoding.UTF8.GetBytes("Акт сверки"), ".txt"));
        }
    }
}
