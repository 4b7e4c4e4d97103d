// Jobs of part 016 (Taxcom) against the Taxcom stand-in stubs/TaxcomService serving the containers zipped from store/.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Items.TaxCom;
using QuasaNex.Domain.Items.Security.User;
using RalleRo.Data;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Values;
using RENBERIO.QuasaNex.Taxcom.Engine;
using RENBERIO.QuasaNex.Taxcom.Engine.DataExchange;
using RENBERIO.QuasaNex.Taxcom.Engine.Infos;
using RENBERIO.QuasaNex.Taxcom.Engine.Mapping;
using TaxcomService;
using Xunit;

public class TaxcomFixture : IDisposable
{
    public readonly TaxcomServer Server;
    /// <summary>
    /// A new GUID per fixture keeps each run's zips apart from earlier runs; Dispose deletes the
    /// folder recursively.
    /// </summary>
    readonly string store = Path.Combine(Path.GetTempPath(), "taxcom-store-" + Guid.NewGuid());
    public TaxcomFixture()
    {
        // Only directories whose parent's name ends in "going" are zipped, such as
        // store/ingoing/c1 and store/outgoing/c2; anything nested deeper goes into its container's
        // zip, because CreateFromDirectory takes subfolders along.
        foreach (var dir in Directory.GetDirectories(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store"), "*", SearchOption.AllDirectories).Where(d => Path.GetFileName(Path.GetDirectoryName(d)).EndsWith("going")))
        {
            // The direction folder name is kept and the container folder becomes the zip's name,
            // so store/ingoing/c1 turns into <temp store>/ingoing/c1.zip.
            string zip = Path.Combine(store, Path.GetFileName(Path.GetDirectoryName(dir)), Path.GetFileName(dir) + ".zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            ZipFile.CreateFromDirectory(dir, zip);
        }
        // The port, login and password must stay in step with Settings below, which is how every
        // test reaches this server.
        Server = new TaxcomServer(store, 18096, "taxcom", "secret");
        Server.Start();
    }
    /// <summary>
    /// Client settings for the fixture's server; a password other than "secret" gives a client the
    /// server turns away, and tests running a server of their own overwrite WebServerURL.
    /// </summary>
    public static Settings Settings(string password = "secret") =>
        new Settings { WebServerURL = "http://localhost:18096/api/", ClientID = "client", VendorID = "vendor", Login = "taxcom", Password = password };
    public void Dispose() { Server.Dispose(); Directory.Delete(store, true); }
}

public class TaxcomTests : IClassFixture<TaxcomFixture>
{
    /// <summary>
    /// Internal ids of the two containers: C1 is the incoming container (store/ingoing/c1), C2 the
    /// outgoing one (store/outgoing/c2).
    /// </summary>
    const string C1 = "c1-7c1f0d52-3b7a-4e0e-9a51-2d4f6c8b9e01", C2 = "c2-2d8a4b61-7e3f-4c09-b1a2-5f6e7d8c9b02";
    /// <summary>
    /// Resolves a test data file (store/..., messagelist.xml) against the test's base directory.
    /// </summary>
    static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

    /// <summary>
    /// The list date acts as a cursor: incoming from 2000 gives a last page holding only C1 under
    /// its flow id, and its LastRecordDateTimeAsString then yields C2 outgoing and nothing more
    /// incoming. ResponceStream holds the last call's response, so each stream is parsed right
    /// after its request.
    /// </summary>
    [Fact]
    public void Exchange_logs_in_and_lists_the_messages_of_each_direction()
    {
        var api = new TaxComApi(TaxcomFixture.Settings());
        api.GetMessageList(TaxComDirection.tcdIn, "2000-01-01T00:00:00");
        var list = InfoMessageList.InfoMessageListFromStream(TaxComDirection.tcdIn, api.ResponceStream);
        Assert.True(list.IsLast);
        Assert.Equal(new[] { C1 }, list.MessageList.SelectMany(kv => kv.Value).Select(d => d.IdentifiersInternalId));
        Assert.Equal("MainDocument", list.MessageList["5f0c8e2a-1d3b-4c6e-9a70-3b2d1e4f5a61"][0].TransactionCode);
        api.GetMessageList(TaxComDirection.tcdOut, list.LastRecordDateTimeAsString);
        Assert.Equal(C2, InfoMessageList.InfoMessageListFromStream(TaxComDirection.tcdOut, api.ResponceStream).MessageList.Single().Value.Single().IdentifiersInternalId);
        api.GetMessageList(TaxComDirection.tcdIn, list.LastRecordDateTimeAsString);
        Assert.Empty(InfoMessageList.InfoMessageListFromStream(TaxComDirection.tcdIn, api.ResponceStream).MessageList);
        Assert.Throws<WebException>(() => new TaxComApi(TaxcomFixture.Settings("wrong")).GetMessageList(TaxComDirection.tcdIn, "2000-01-01T00:00:00"));
    }

    [Fact]
    public void Exchange_logs_in_with_a_password_holding_url_characters()
    {
        // A second server on 18097 over a store path that is never created, so a successful login
        // shows up as an empty list rather than an error; "&" and "+" in the password must reach
        // the server intact.
        using (var server = new TaxcomServer(Path.Combine(Path.GetTempPath(), "taxcom-empty-" + Guid.NewGuid()), 18097, "taxcom", "p&ss+1"))
        {
            server.Start();
            var s = TaxcomFixture.Settings("p&ss+1");
            s.WebServerURL = "http://localhost:18097/api/";
            var api = new TaxComApi(s);
            api.GetMessageList(TaxComDirection.tcdIn, "2000-01-01T00:00:00");
            Assert.Empty(InfoMessageList.InfoMessageListFromStream(TaxComDirection.tcdIn, api.ResponceStream).MessageList);
        }
    }

    [Fact]
    public void Container_is_downloaded_unzipped_and_its_card_and_meta_parsed()
    {
        var exchange = new Exchange(TaxcomFixture.Settings());
        // Files is keyed by entry name, so the three names are sorted before comparing; the meta's
        // DocFlowId matches the flow key from the message list test.
        var files = exchange.containerUnzip(exchange.receiveZipContainer(C1)).Files;
        Assert.Equal(new[] { "act.txt", "card.xml", "meta.xml" }, files.Keys.OrderBy(k => k));
        var meta = InfoMeta.InfoMetaFromStream(files["meta.xml"]);
        var card = InfoCard.InfoCardFromStream(files["card.xml"]);
        Assert.Equal("5f0c8e2a-1d3b-4c6e-9a70-3b2d1e4f5a61", meta.DocFlowId);
        Assert.Equal(C1, card.InternalId);
    }

    /// <summary>
    /// Runs the whole exchange against a freshly recreated database holding one organization whose
    /// INN and KPP are the receiver's in c1's card. It expects each container to be stored once
    /// with its files, and a second run from the saved dates to store nothing.
    /// </summary>
    [Fact]
    public void Exchange_stores_each_new_document_with_its_files_once()
    {
        int subjectId;
        using (var db = DbContextBuilder.Build())
        {
            if (db.Database.Exists()) db.Database.Delete();
            var org = db.Subjects.Add(new Subjects { Inn = "7702000002", Kpp = "770201001", Full_Name = "ООО Покупатель", Short_Name = "ООО Покупатель" });
            var user = db.User.Add(new User { UserName = "taxcom", Enabled = true });
            db.SaveChanges();
            subjectId = org.Id;
            // Set after SaveChanges so that user.ID holds the id the database assigned.
            SecContext.Obj.CurrentUser = new B2UserPrincipal { UserId = user.ID, UserName = user.UserName };
        }
        var s = TaxcomFixture.Settings();
        s.OrgName = "ООО Покупатель";
        s.SubjectId = subjectId;
        // The settings are saved and read back by the returned key, so excecReglament runs on what
        // was stored, including the last dates the second run depends on.
        int key = ValuesFactory.assignTaxComOrgSettings(-1, s.toDictionary());
        var lines = new System.Collections.Generic.List<string>();
        var exchange = new Exchange();
        exchange.sendMessage += lines.Add;
        exchange.excecReglament(new Settings(ValuesFactory.getTaxComSettings()[key]));
        Assert.Contains("Документ " + C1 + " - MainDocument сохранен в базе данных", lines);
        Assert.Contains("Документ " + C2 + " - Invoice сохранен в базе данных", lines);
        using (var db = DbContextBuilder.Build())
        {
            var flow = db.DocFlow.OfType<TaxComDocFlow>().Single(f => f.TaxCom_DocFlowId == "5f0c8e2a-1d3b-4c6e-9a70-3b2d1e4f5a61");
            // The flow name is the reglament name followed by the card title: "Неформализованный
            // документ" from NameByReglamentCode("Nonformalized") plus " № 15 от 01.02.2024 на
            // сумму 1200.00 руб." from getDocTitle.
            Assert.Equal(("Неформализованный документ № 15 от 01.02.2024 на сумму 1200.00 руб.", 1, subjectId), (flow.Name, flow.Direction, flow.OrganiztionId));
            // Media file names are stored without extensions, so act.txt, card.xml and meta.xml
            // appear as act, card and meta.
            Assert.Equal(new[] { "act", "card", "meta" }, db.InterMedia.Where(m => m.DocFlowId == flow.Id).Select(m => m.Media.FileName).OrderBy(n => n).ToArray());
            Assert.Equal(2, db.TaxComContainers.Count());
        }
        // The next run asks from the saved last dates, so it finds nothing new.
        lines.Clear();
        exchange.excecReglament(new Settings(ValuesFactory.getTaxComSettings()[key]));
        Assert.Equal(2, lines.Count(l => l == "Новых документов нет"));
        // The outgoing document is looked up by its flow id together with C2.
        Assert.True(DBWriter.documentExsists("9b3e7d10-4a2c-4f8b-8e61-0c5d2a7b3f92", C2));
    }

    [Fact]
    public void Card_parser_reads_sides_type_and_title()
    {
        var card = InfoCard.InfoCardFromFile(Data("store/ingoing/c1/card.xml"));
        // The title starts with a space so it can be appended straight to a type name, as in the
        // stored flow name.
        Assert.Equal(" № 15 от 01.02.2024 на сумму 1200.00 руб.", card.getDocTitle());
        Assert.Equal(("Акт", true), (card.type.Name, card.type.ResignRequired.Value));
        Assert.Equal(("7701000001", "7702000002"), (card.Sender.Inn, card.Receiver.Inn));
        // Direction depends on the KPP as well as the INN: the receiver's INN with its own KPP
        // 770201001 gives incoming, and the same INN with KPP 770299999 gives outgoing.
        Assert.Equal(TaxComDirection.tcdIn, card.getFlowDirection("7702000002", "770201001"));
        Assert.Equal(TaxComDirection.tcdOut, card.getFlowDirection("7702000002", "770299999"));
        // Organizations stand where abonents are missing; a DocumentType parameter names an unnamed type.
        var invoice = InfoCard.InfoCardFromFile(Data("store/outgoing/c2/card.xml"));
        Assert.Null(invoice.Receiver);
        Assert.Equal("7703000003", invoice.ReceiverOrganization.Inn);
        Assert.Equal("Счет-фактура", invoice.type.Name);
        Assert.Equal(" № 7 от 02.02.2024", invoice.getDocTitle());
    }

    [Fact]
    public void Meta_parser_reads_flow_and_documents()
    {
        var meta = InfoMeta.InfoMetaFromFile(Data("store/ingoing/c1/meta.xml"));
        Assert.Equal(new DateTime(2024, 2, 1, 9, 30, 15), meta.DescriptionDate);
        var doc = meta.Documents.Single();
        Assert.Equal(("act.txt", "act.txt.sig", "card.xml"), (doc.MainImagePath, doc.MainImageSignaturePath, doc.ExternalCardPath));
        Assert.True(meta.isMainDocument());
    }

    [Fact]
    public void Message_list_parser_groups_documents_by_flow_and_reads_the_page_header()
    {
        var list = new InfoMessageList(TaxComDirection.tcdIn);
        list.loadFromFile(Data("messagelist.xml"));
        Assert.False(list.IsLast);
        // The cursor keeps the file's own form, milliseconds included, because it is sent back
        // as-is as the next query's date.
        Assert.Equal("2024-02-02 10:45:07.250", list.LastRecordDateTimeAsString);
        // Documents keep their file order within a flow; TypeResignRequired is null for a-2.
        Assert.Equal(new[] { "a-1", "a-2" }, list.MessageList["flow-A"].Select(d => d.IdentifiersInternalId));
        Assert.Equal(("Извещение", null), (list.MessageList["flow-A"][1].TypeName, list.MessageList["flow-A"][1].TypeResignRequired));
        Assert.Equal("b-1", list.MessageList["flow-B"].Single().IdentifiersInternalId);
    }

    [Theory]
    [InlineData("Invoice", "Invoice", "Счёт-фактура")]
    [InlineData("Nonformalized", "MainDocument", "Документ")]
    [InlineData("Invoice", "NoSuchTransaction", "Неизвестный тип документа")]
    [InlineData("NoSuchReglament", "MainDocument", "")]
    public void Maps_name_a_transaction_within_its_reglament(string reglament, string transaction, string name)
    {
        // A reglament and transaction found in the maps give the mapped name ("Счёт-фактура",
        // spelled with ё, unlike the card's "Счет-фактура"). An unknown transaction in a known
        // reglament gives "Неизвестный тип документа", and an unknown reglament gives an empty
        // string.
        Assert.Equal(name, Maps.TypeNameByTransCode_2(reglament, transaction));
    }

    [Fact]
    public void Maps_name_reglaments_and_pick_tables_by_direction_and_resign()
    {
        Assert.Equal("Неформализованный документ", Maps.NameByReglamentCode("Nonformalized"));
        Assert.Equal("Неизвестный тип документа", Maps.NameByReglamentCode("Xml"));
        // Assert.Same checks that the shared static tables themselves come back, picked by
        // direction: incoming Invoice gives the buyer table and outgoing gives the seller table;
        // asking for incoming Invoice with resign set throws.
        Assert.Same(Maps.buyerInvoiceCodeTypeName, Maps.getReglamentDict("Invoice", TaxComDirection.tcdIn, false));
        Assert.Same(Maps.sellerInvoiceCodeTypeName, Maps.getReglamentDict("Invoice", TaxComDirection.tcdOut, false));
        Assert.Throws<InvalidOperationException>(() => Maps.getReglamentDict("Invoice", TaxComDirection.tcdIn, true));
    }
}
