// The operators' forms of the main program (SBIS, TaxCom, Bank of Russia cabinet) run against their parts'
// stand-ins (stubs/SbisService, stubs/TaxcomService, stubs/CabinetCbrService), started in-process over the test data
// of tests/CryptoProArchive.Tests/data/sbis, tests/Taxcom.Tests/store and tests/CabinetCBR.Tests/store.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Forms.Cabinet_CB;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.UserControls;
using QuasaNex.Forms.Sbis;
using QuasaNex.Forms.TaxCom;
using RalleRo.Data;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.Values;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.Domain.Items.Sbis.Api;
using RENBERIO.QuasaNex.SbisApi;
using RENBERIO.QuasaNex.Taxcom.Engine;
using Xunit;
using static QuasaNex.Tests.Ui;

namespace QuasaNex.Tests
{
    /// <summary>
    /// The class joins the "main" collection, so it shares MainFixture's database, signed-in admin
    /// and service container. With the assembly's parallelization turned off, its tests run one at
    /// a time against that shared state.
    /// </summary>
    [Collection("main")]
    public class OperatorsTests
    {
        /// <summary>
        /// Goes up four directory levels from the build output to reach the folder that holds the
        /// other test projects. The data paths below are combined under it, so the output must sit
        /// four levels below that folder.
        /// </summary>
        static readonly string Tests = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) makes the folder new for each run, so
        /// the copies and zips made below never meet files from an earlier run.
        /// </summary>
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "operators-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Binding to port 0 on loopback lets the system pick a free port. The listener is stopped
        /// in finally, which releases the port for a service server to bind right after.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            try { return ((IPEndPoint)probe.LocalEndpoint).Port; } finally { probe.Stop(); }
        }

        /// <summary>
        /// Depth-first and pre-order: each child comes before its own descendants. The control
        /// passed in is not part of the result.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Hands Ui.Pump the condition with a 30-second limit, then checks the condition itself. A
        /// wait that ends without it holding fails the test here rather than later.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            Pump(done, seconds: 30);
            Assert.True(done());
        }

        /// <summary>
        /// Finds a subject by its INN and KPP pair or adds one, so repeated calls with the same
        /// pair return the same Id. The name is used only when a row is added.
        /// </summary>
        static int Organization(string inn, string kpp, string name)
        {
            using (var db = DbContextBuilder.Build())
            {
                var org = db.Subjects.FirstOrDefault(s => s.Inn == inn && s.Kpp == kpp)
                          ?? db.Subjects.Add(new Subjects { Inn = inn, Kpp = kpp, Full_Name = name, Short_Name = name });
                // Saving before reading Id lets a newly added row get its key from the database.
                db.SaveChanges();
                return org.Id;
            }
        }

        [Fact]
        public void TaxCom_form_logs_in_and_stores_the_new_documents()
        {
            var store = Path.Combine(Temp, "taxcom");
            // Only folders whose parent's name ends in "going" are zipped. Each zip keeps just the
            // parent's name and its own name, so a folder store/x/outgoing/a becomes
            // Temp/taxcom/outgoing/a.zip.
            foreach (var dir in Directory.GetDirectories(Path.Combine(Tests, "Taxcom.Tests", "store"), "*", SearchOption.AllDirectories).Where(d => Path.GetFileName(Path.GetDirectoryName(d)).EndsWith("going")))
            {
                var zip = Path.Combine(store, Path.GetFileName(Path.GetDirectoryName(dir)), Path.GetFileName(dir) + ".zip");
                Directory.CreateDirectory(Path.GetDirectoryName(zip));
                ZipFile.CreateFromDirectory(dir, zip);
            }
            int port = FreePort();
            // The login and password given to the server are the same ones put into the settings
            // below.
            using (var server = new TaxcomService.TaxcomServer(store, port, "taxcom", "secret"))
            {
                server.Start();
                var s = new Settings { WebServerURL = $"http://localhost:{port}/api/", ClientID = "client", VendorID = "vendor", Login = "taxcom", Password = "secret",
                    OrgName = "ООО Покупатель", SubjectId = Organization("7702000002", "770201001", "ООО Покупатель") };
                // The settings are stored through ValuesFactory and read back by
                // getTaxComSettings. The form therefore gets them as saved settings, not as the
                // object built here.
                ValuesFactory.assignTaxComOrgSettings(-1, s.toDictionary());
                // As execTaxComLoginExchange builds the window, shown modeless for the test.
                using (var form = new TaxComLoginExchangeForm { exchange = new Exchange(),
                    allSettings = ValuesFactory.getTaxComSettings().ToDictionary(kv => kv.Key, kv => new Settings(kv.Value)) })
                {
                    // A Button's PerformClick raises Click only when the button can be selected,
                    // so the form is shown first.
                    form.Show();
                    Get<Button>(form, "btData").PerformClick();
                    // All over the exchange control's children yields only their descendants, so
                    // the single TextBox must lie at least two levels below the control. Single
                    // fails on none or several.
                    var log = All(form).OfType<TaxComExchangeControl>().Single().Controls.Cast<Control>().SelectMany(All).OfType<TextBox>().Single().Text;
                    Assert.Contains("сохранен в базе данных", log);
                }
            }
            // Runs after the server and form are disposed, so the document flow must already be in
            // the database.
            using (var db = DbContextBuilder.Build())
                Assert.True(db.DocFlow.OfType<TaxComDocFlow>().Any(f => f.TaxCom_DocFlowId == "5f0c8e2a-1d3b-4c6e-9a70-3b2d1e4f5a61"));
        }

        [Fact]
        public void Sbis_connects_by_login_the_download_stops_at_the_licence_and_a_document_opens_in_its_card()
        {
            var store = Path.Combine(Temp, "sbis");
            var data = Path.Combine(Tests, "CryptoProArchive.Tests", "data", "sbis");
            foreach (var file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                // Cutting data.Length + 1 characters removes the data folder and its separator,
                // keeping the relative path. For example, data/a/b.xml is copied to store/a/b.xml.
                var target = Path.Combine(store, file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Moves the user settings from the fixture's folder to a new one. The variable is not
            // set back, so later tests in this process see it too.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Temp, "home"));
            int port = FreePort();
            using (new UiQueue())
            using (var server = new SbisService.SbisServer(store, port))
            {
                server.Start();
                // cert-sync gets the server's PEM certificate with --user. Its output is read to
                // the end before WaitForExit, so a full output pipe cannot stall the tool.
                using (var p = Process.Start(new ProcessStartInfo("cert-sync", $"--user \"{server.CertificatePem}\"") { UseShellExecute = false, RedirectStandardOutput = true }))
                { p.StandardOutput.ReadToEnd(); p.WaitForExit(); }
                // Clients that read these variables send requests for other hosts through the
                // server on this port, while loopback names are reached directly.
                Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{port}");
                Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
                using (var login = new LoginTypeForm())
                {
                    login.Show();
                    Get<Button>(login, "btnAuthByLogin").PerformClick();
                    var panel = All(login).OfType<LoginControl>().Single();
                    // The first two text boxes in All's order are taken as the login and the
                    // password.
                    var boxes = All(panel).OfType<TextBox>().ToList();
                    boxes[0].Text = "buh"; boxes[1].Text = "пароль";
                    All(panel).OfType<Button>().Single(b => b.Text == "Войти").PerformClick();
                    WaitFor(() => login.IsDisposed);  // signed in, the window closes itself
                    // SbisApiFactory.Obj is static, so the connection made by this login is the
                    // one used by the calls below.
                    Assert.True(SbisApiFactory.Obj.IsConnect);
                }
                // The download lists the organization but, with no licence for it, it can't be chosen.
                using (var download = new SbisDownloadForm())
                {
                    download.Show();
                    var tree = Get<TreeView>(download, "OrgTreeView");
                    // Waits for a root node with at least one child before the first
                    // organization's node is checked.
                    WaitFor(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0);
                    Assert.False(tree.Nodes[0].Nodes[0].Checked);
                    Assert.False(Get<Button>(download, "buttonLoad").Enabled);
                }
                // A SBIS document stored by the download's factory (what the download does for a licensed organization) opens in its card.
                var orgs = System.Threading.Tasks.Task.Run(() => SbisApiFactory.Obj.GetOrganizations()).Result.Item1;
                // Every returned organization is saved with Master set.
                foreach (var org in SbisApiOrganization.ToSubjectSbisRowList(orgs)) { org.Master = true; SbisSubjectFactory.Save(org); }
                var events = System.Threading.Tasks.Task.Run(() => SbisApiFactory.Obj.GetChangesList("7701234567", "770101001", new DateTime(2000, 1, 1), DateTime.Today)).Result.sbisApiDocEvents;
                // No progress handler and no cancellation are given; Wait blocks until
                // AddDocumentsAsync finishes storing the events.
                System.Threading.Tasks.Task.Run(() => new SbisFlowFactory().AddDocumentsAsync(new Progress<SbisDownloadProgressInfo>(), events.Values.ToList(), System.Threading.CancellationToken.None)).Wait();
                long flowId;
                using (var db = DbContextBuilder.Build())
                    flowId = db.DocFlow.OfType<SbisFlow>().Single(f => f.SbisDocId == "5f0c2a9e-sbis-doc-1").Id;
                using (var card = new SbisDocForm(flowId))
                {
                    card.Show();
                    Assert.Equal("158", Get<TextBox>(card, "textBoxNum").Text);
                    Assert.Equal(2, Get<DataGridView>(card, "dataGridViewFiles").Rows.Count);
                }
            }
        }

        [Fact]
        public void Cabinet_CB_logs_in_exchanges_and_the_messages_list_in_their_band()
        {
            int port = FreePort();
            int subjectId = Organization("7703000003", "770301001", "АО Банк");
            using (var server = new CabinetCbrService.CabinetServer(Path.Combine(Tests, "CabinetCBR.Tests", "store"), port, "cabinet", "secret"))
            {
                server.Start();
                // No subscriber yet: the window opens empty.
                using (var empty = new CabinetCbLoginExchange { AllSettings = new Dictionary<int, Settings>() })
                    empty.Show();
                var s = new Settings { WebServerURL = $"http://localhost:{port}/back/rapi2/", Login = "cabinet", Password = "secret", PasswordSave = true,
                    OrgName = "АО Банк", SubjectId = subjectId };
                // The id returned by the save becomes the key of the settings the form receives.
                int id = RalleRo.Data.Factories.Values.ValuesFactory.assignCabinetCbOrgSettings(-1, s.toDictionary());
                using (var form = new CabinetCbLoginExchange { AllSettings = new Dictionary<int, Settings> { [id] = s } })
                {
                    form.Show();
                    // The band below reads the messages after the server is gone, so the test
                    // relies on the exchange having stored them by the time the click returns.
                    Get<Button>(form, "btData").PerformClick();
                }
            }
            // The main window's band of the Bank of Russia node lists the messages.
            using (new UiQueue())
            using (var band = new DocumentBandBR(string.Empty, 0, new BandViewFilter()))
            {
                band.Activate(new BankRossiiTreeContext { SubjectId = subjectId });
                var grid = Get<DataGridView>(band, "dataGridViewBand");
                WaitFor(() => grid.Rows.Count > 0);
                var row = Assert.IsAssignableFrom<ReviewCabinetCB>(grid.Rows[0].DataBoundItem);
                // A double-click opens the message's card as a dialog: it is read and closed once it shows.
                string shown = null, file = null;
                // The timer ticks on the UI thread while the card's modal loop runs. Once a
                // visible card appears, it stops itself, reads the id and the first file row's
                // second cell, and closes the card. Closing ends the dialog, so the Invoke below
                // returns.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (o, e) =>
                {
                    var card = Application.OpenForms.OfType<DocCardBankRossiiForm>().FirstOrDefault(f => f.Visible);
                    if (card == null) return;
                    timer.Stop();
                    shown = Get<TextBox>(card, "tbDocID").Text;
                    // With no file rows, FirstOrDefault gives null and file stays null.
                    file = Get<DataGridView>(card, "gvFiles").Rows.Cast<DataGridViewRow>().FirstOrDefault()?.Cells[1].FormattedValue as string;
                    card.Close();
                };
                timer.Start();
                // OpenDocForm acts on the current cell, so the first row is selected first.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // The method is non-public and takes no arguments, so it is reached by reflection.
                // Invoke returns only after the timer has closed the card.
                band.GetType().GetMethod("OpenDocForm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(band, null);
                timer.Dispose();
                Assert.False(string.IsNullOrEmpty(row.LK_CB_DocFlowId));
                Assert.Equal(row.LK_CB_DocFlowId, shown);
                Assert.False(string.IsNullOrEmpty(file));
            }
        }

        /// <summary>The subscriber's panel keeps its organization when the choice of another one is cancelled.</summary>
        [Fact]
        public void Cabinet_CB_subscriber_keeps_its_organization_when_the_choice_is_cancelled()
        {
            int subjectId = Organization("7703000004", "770301001", "АО Банк Второй");
            var s = new Settings { OrgName = "АО Банк Второй", SubjectId = subjectId };
            using (var host = new Form())
            using (var panel = new CabinetCbLoginParams(s))
            {
                host.Controls.Add(panel);
                host.Show();
                // The organization choice is answered with Cancel before the button that opens it
                // is clicked.
                Answer<QuasaNex.NsiForms.OrganizationForm>(f => f.DialogResult = DialogResult.Cancel);
                Get<Button>(panel, "btOrgName").PerformClick();
                Call(panel, "collectLoginParamsToSettings");
            }
            Assert.Equal(subjectId, s.SubjectId);
        }
    }
}
