/*
 * Runs the client from SbisApiFactory.Obj against the server SbisFixture starts over copied data:
 * login, organizations and licensing, the change list, one document and its archive, and a refused
 * password. Both tests share the same factory object, so the refused login is checked to leave it
 * unconnected.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using QuasaNex.Core.Licensing;
using RENBERIO.QuasaNex.SbisApi;
using Xunit;

namespace CryptoProArchive.Tests
{
    [Collection("archive")]
    public class SbisApiTests
    {
        /// <summary>
        /// Reading SbisFixture.Server runs its static setup: data copy, server start, proxy
        /// variables and licence module registration.
        /// </summary>
        public SbisApiTests() => _ = SbisFixture.Server;

        [Fact]
        public async Task LogInListsOrganizationsAndDocumentEventsAndDownloadsTheArchive()
        {
            var api = SbisApiFactory.Obj;
            var (connected, error) = await api.AuthByLogin("buh", "пароль", null);
            Assert.True(connected, error);

            var (orgs, _) = await api.GetOrganizations();
            Assert.Equal(SbisFixture.OrgInn, orgs.Single().Inn);
            // No licence for the organization: its documents may not be taken.
            api.ApplyLicenses(orgs);
            // ApplyLicenses sets Licensed on the listed organizations themselves.
            Assert.Equal(LicState.NoLicense, orgs.Single().Licensed);

            var (events, listError) = await api.GetChangesList(SbisFixture.OrgInn, SbisFixture.OrgKpp, new DateTime(2000, 1, 1), DateTime.Today);
            Assert.Equal(string.Empty, listError);
            // The change list is keyed by document id.
            Assert.Equal("7702222222", events[SbisFixture.DocId].CounteragentInn);

            var (doc, docError) = await api.GetDocument(SbisFixture.DocId);
            Assert.Equal(string.Empty, docError);
            Assert.Equal(("158", 12000.50m, "Получен"), (doc.DocNumber, doc.DocSum, doc.StateName));
            var (zip, zipError) = await api.DownloadDocumentArchive(doc.DocArchLink);
            Assert.Equal(string.Empty, zipError);
            // The document file and its signature file are sorted by name before comparing, so
            // their order in the zip does not matter.
            using (var archive = new ZipArchive(new MemoryStream(zip)))
                Assert.Equal(new[] { "Счет_158.xml", "Счет_158.xml.sgn" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
        }

        [Fact]
        public async Task WrongPasswordLeavesTheUserOut()
        {
            var (connected, error) = await SbisApiFactory.Obj.AuthByLogin("buh", "не тот", null);
            Assert.False(connected);
            Assert.Contains("Неверный логин или пароль", error);
            Assert.False(SbisApiFactory.Obj.IsConnect);
        }
    }
}
