// Jobs of part 011 (CabinetCBR) against the stand-ins stubs/CabinetCbrService (serving store/) and stubs/SmtpMailbox,
// on the tests' own PostgreSQL database.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Linq;
using System.Text;
using CabinetCbrService;
using RENBERIO.QuasaNex.CabinetCBR;
using RENBERIO.QuasaNex.CabinetCBR.Classes;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Items.Security.User;
using RalleRo.Data;
using RalleRo.Data.Factories.CabinetCB;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using Xunit;

/// <summary>
/// xUnit shares one instance among all tests in the class: it seeds a subject and a user, then
/// keeps a CabinetServer running until the class is done.
/// </summary>
public class CabinetFixture : IDisposable
{
    public readonly CabinetServer Server;
    public readonly int SubjectId;
    public CabinetFixture()
    {
        using (var db = DbContextBuilder.Build())
        {
            // Dropping the old database makes each run start with no stored flows or files, and
            // the exact counts in the tests below rely on that.
            if (db.Database.Exists()) db.Database.Delete();
            var org = db.Subjects.Add(new Subjects { Inn = "7703000003", Kpp = "770301001", Full_Name = "АО Банк", Short_Name = "АО Банк" });
            var user = db.User.Add(new User { UserName = "cbr", Enabled = true });
            db.SaveChanges();
            SubjectId = org.Id;
            // The principal stays set on SecContext.Obj after this block, so every test in the
            // class runs with this user as the current user.
            SecContext.Obj.CurrentUser = new B2UserPrincipal { UserId = user.ID, UserName = user.UserName };
        }
        var s = Utils.dbgGetSettings();
        // The port comes from WebServerURL, so a Reglament built from the same settings talks to
        // this server.
        Server = new CabinetServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store"), new Uri(s.WebServerURL).Port, s.Login, s.Password);
        Server.Start();
    }
    public void Dispose() { Server.Dispose(); }
}

public class CabinetCbrTests : IClassFixture<CabinetFixture>
{
    /// <summary>
    /// These are the ids of the two messages in the store folder. A begins with '3' and B with '8',
    /// so A sorts first wherever the tests order by id.
    /// </summary>
    const string A = "3f0c2a61-5b1e-4d8a-9c47-0e6b1d2f7a01", B = "8d4e7b12-6c3f-4a9e-b150-2f7c9e3a4b02";
    readonly CabinetFixture cabinet;
    public CabinetCbrTests(CabinetFixture cabinet) { this.cabinet = cabinet; }

    List<string> Exchange()
    {
        var s = Utils.dbgGetSettings();
        s.OrgName = "АО Банк";
        s.SubjectId = cabinet.SubjectId;
        var lines = new List<object>();
        new Reglament(s) { onSendMessage = lines.Add }.executeReglament(null, null);
        return lines.Select(l => l?.ToString()).ToList();
    }

    [Fact]
    public void Program_lists_all_messages_of_the_cabinet()
    {
        // The built program, started as the README shows, with the tests' settings (its config copied by the project).
        var program = Process.Start(new ProcessStartInfo("mono", "RENBERIO.QuasaNex.CabinetCBR.exe")
            { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
        // Empty entries are dropped, so the expected array holds only each message id, followed by
        // its title indented by two spaces.
        var lines = program.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // program while the test waits for it.
        program.WaitForExit();
        Assert.Equal(new[] { A, "  № 16-2-4-2/31 Письмо", B, "  Отчёт 0409101" }, lines);
    }

    [Fact]
    public void Reglament_stores_each_message_with_its_files_and_receipt_once()
    {
        Assert.Contains("Количество документов в списке - 2", Exchange());
        // A second pass over the same cabinet must store nothing new: the checks below expect
        // exactly two flows and three files.
        Exchange();
        using (var db = DbContextBuilder.Build())
        {
            Assert.Equal(new[] { A, B }, db.DocFlow.OfType<DocFlow_CabinetCB>().Where(f => f.OrganiztionId == cabinet.SubjectId).Select(f => f.LK_CB_DocFlowId).OrderBy(i => i).ToArray());
            // The names are sorted in memory after ToList, with the ordinal comparer.
            // 'receipt.xml' comes before 'report.xml' at the third letter (c before p), and the
            // Cyrillic name comes last.
            Assert.Equal(new[] { "receipt.xml", "report.xml", "Письмо.txt" }, db.CabinetCB_Files.Select(f => f.Name).ToList().OrderBy(n => n, StringComparer.Ordinal).ToArray());
        }
        var media = new MediaFactory();
        Assert.Equal("Текст", Encoding.UTF8.GetString(media.GetFileBytes(new Guid("a1a1a1a1-0000-4000-8000-000000000001"))));
        Assert.Equal("<ok/>\n", Encoding.UTF8.GetString(media.GetFileBytes(new Guid("c3c3c3c3-0000-4000-8000-000000000003"))));
    }

    [Fact]
    public void Reglament_lists_messages_of_the_same_second_once()
    {
        string store = Path.Combine(Path.GetTempPath(), "cbr-store-" + Guid.NewGuid());
        // These are two messages with the same CreationDate, down to the second, in a store of
        // their own; the pass must count both.
        foreach (var id in new[] { "6b1f3c22-0a4d-4e5f-8a61-1c2d3e4f5a01", "6b1f3c22-0a4d-4e5f-8a61-1c2d3e4f5a02" })
        {
            Directory.CreateDirectory(Path.Combine(store, "messages", id));
            File.WriteAllText(Path.Combine(store, "messages", id, "message.json"),
                "{\"Id\":\"" + id + "\",\"Type\":\"inbox\",\"Title\":\"Письмо\",\"CreationDate\":\"2024-05-01T09:00:00Z\",\"Status\":\"read\",\"Files\":[],\"Receipts\":[]}");
        }
        var s = Utils.dbgGetSettings();
        int subjectId;
        using (var db = DbContextBuilder.Build())
        {
            var org = db.Subjects.Add(new Subjects { Inn = "7703000004", Kpp = "770301001", Full_Name = "АО Второй банк", Short_Name = "АО Второй банк" });
            db.SaveChanges();
            subjectId = org.Id;
        }
        // A separate server on port 18096 serves only this temporary store, and using stops it
        // even when an assertion fails.
        using (var server = new CabinetServer(store, 18096, s.Login, s.Password))
        {
            server.Start();
            s.WebServerURL = "http://localhost:18096/back/rapi2/";
            s.OrgName = "АО Второй банк";
            s.SubjectId = subjectId;
            var lines = new List<object>();
            // The pass runs on a task with a 60-second wait, so a pass that never ends fails the
            // test; the task itself is not stopped.
            var run = System.Threading.Tasks.Task.Run(() => new Reglament(s) { onSendMessage = lines.Add }.executeReglament(null, null));
            Assert.True(run.Wait(TimeSpan.FromSeconds(60)));
            Assert.Contains("Количество документов в списке - 2", lines.Select(l => l?.ToString()));
        }
        Directory.Delete(store, true);
    }

    [Fact]
    public void Review_shows_the_receipts_and_keeps_the_confidential_mark()
    {
        // xUnit does not fix the order of tests, so this test runs its own pass; a repeated pass
        // adds nothing, as the test above checks.
        Exchange();
        long flowId = CabinetCbFlowFactory.flowIdByDocFlowId(B);
        var review = new ControllerReviewCabinetCB(flowId);
        Assert.Equal(("Отчёт 0409101", "success", "receipt.xml"), (review.reviewCabinetCB.Title, review.Receipts.Single().Status, review.Receipts.Single().Files.Single().Name));
        // The receipt's file belongs to the receipt only and is not listed among the message's
        // files.
        Assert.DoesNotContain(review.reviewCabinetCB.Files, f => f.Name == "receipt.xml");
        Assert.Empty(new ControllerReviewCabinetCB(CabinetCbFlowFactory.flowIdByDocFlowId(A)).Receipts);
        review.saveConfidential(true);
        // A new controller is built for the same flow, so this checks the stored mark, not the one
        // held by the first controller.
        Assert.True(new ControllerReviewCabinetCB(flowId).reviewCabinetCB.Confidential);
    }

    [Fact]
    public void File_data_comes_from_the_message_or_its_receipt()
    {
        var lines = new List<object>();
        var reglament = new Reglament(Utils.dbgGetSettings()) { onSendMessage = lines.Add };
        var review = Utils.DtoToReview(reglament.getMessageByID(B));
        Assert.Equal("<ok/>\n", Encoding.UTF8.GetString(reglament.getReviewFileData(review.Receipts[0].Files[0])));
        var missing = review.Files[0];
        // A fresh Guid gives the file an id the message does not have, so no data is found: the
        // call returns null and reports the file name with a missing-content line.
        missing.Id = Guid.NewGuid();
        Assert.Null(reglament.getReviewFileData(missing));
        Assert.Contains("report.xml -- Содержимое файла отсутствует", lines.Select(l => l.ToString()));
    }

    [Fact]
    public void Wrong_password_fails_the_list_and_writes_nothing()
    {
        var s = Utils.dbgGetSettings();
        s.Password = "wrong";
        var lines = new List<object>();
        new Reglament(s) { onSendMessage = lines.Add }.executeReglament(null, null);
        // With a wrong password the pass ends on the list error and never reports a document
        // count.
        Assert.Equal("Ошибка получения списка документов", lines.Last().ToString());
        Assert.DoesNotContain(lines, l => l.ToString().StartsWith("Количество"));
    }

    [Fact]
    public void Notice_is_mailed_to_every_receiver()
    {
        string box = Path.Combine(Path.GetTempPath(), "cbr-mail-" + Guid.NewGuid());
        var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-W ignore smtp_mailbox.py 18025 \"" + box + "\" cbr@bank.test secret")
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
        try
        {
            Assert.Equal("ready", smtp.StandardOutput.ReadLine());
            ServicePointManager.ServerCertificateValidationCallback = (a, b, c, d) => true; // the stand-in's certificate is self-signed
            // The empty entry between the semicolons must be skipped: the delivered message lists
            // only the two real receivers.
            var s = new Settings { SmtpHost = "127.0.0.1", SmtpPort = 18025, MailSender = "cbr@bank.test", SenderPassword = "secret", ReceiverAddresses = "a@org.test; ;b@org.test" };
            Assert.True(new EmailSender(s).sendMail("Уведомление", "<b>Получено</b>"));
            Assert.Contains("X-RcptTo: a@org.test, b@org.test", File.ReadAllText(Directory.GetFiles(Path.Combine(box, "new")).Single()));
            s.SenderPassword = "wrong";
            Assert.False(new EmailSender(s).sendMail("Уведомление", "x"));
        }
        finally
        {
            // This is reset in finally, so later tests in the process do not accept every
            // certificate; the mailbox process and its folder are removed the same way.
            ServicePointManager.ServerCertificateValidationCallback = null;
            smtp.Kill();
            if (Directory.Exists(box)) Directory.Delete(box, true);
        }
    }
}
