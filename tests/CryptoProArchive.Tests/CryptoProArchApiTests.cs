/*
 * Runs CryptoProArchApi against the server that ArchiveFixture starts and points LocalSettings at.
 * One test takes a container through upload, status, signature download, deletion and history; the
 * other checks a saved certificate serial that matches nothing in the store. Tests in the
 * "archive" collection run one at a time against the one server and the shared settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using QuasaNex.Core;
using QuasaNex.Domain.Items.CryptoProArchive;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using Xunit;

namespace CryptoProArchive.Tests
{
    [Collection("archive")]
    public class CryptoProArchApiTests
    {
        /// <summary>
        /// Reading ArchiveFixture.Server runs the fixture's static constructor before any test,
        /// which starts the server and saves the certificate serial.
        /// </summary>
        public CryptoProArchApiTests() => _ = ArchiveFixture.Server;

        [Fact]
        public async Task SignaturesAreGivenOnlyForAPreparedContainer()
        {
            var api = new CryptoProArchApi();
            Assert.True(api.ReadyForAuth());
            // The fixture creates a single storage folder, so Single() picks its id.
            var (storages, _) = await api.GetStorages();
            var (id, sendError) = await api.SendContainer(new DocToSendToCpArch
            {
                StorageId = storages.Single().Id, SaveType = "Storage", ContainerName = "Договор", FileName = "Договор.pdf",
                FileContent = new byte[] { 1, 2, 3 }, Signs = new Dictionary<string, byte[]> { { "Договор.pdf.sig", new byte[] { 7, 7 } } }
            });
            Assert.Equal(string.Empty, sendError);

            Assert.Equal(ContainerStatus.Prepared, (await api.GetDocStatus(id)).status);
            // The signatures come back as one zip with an entry named as the key in Signs.
            var (zip, error) = await api.GetDocSignaturesIfStatusCorrect(id);
            Assert.Equal(string.Empty, error);
            using (var archive = new ZipArchive(new MemoryStream(zip)))
                Assert.Equal("Договор.pdf.sig", archive.Entries.Single().FullName);

            Assert.True((await api.DeleteDocument(id)).result);
            (zip, error) = await api.GetDocSignaturesIfStatusCorrect(id);
            // After deletion no zip is returned, and the error text quotes the document's status.
            Assert.Null(zip);
            Assert.Contains("\"Удален\"", error);
            // The history holds all three actions in the order they happened.
            Assert.Equal(new[] { "Загрузка", "Выдача подписей", "Удаление" }, (await api.GetDocHistory(id)).data.Select(h => h.ActionName));
            // An unknown id reports the server's 404 in errStr.
            Assert.Contains("404", (await api.GetDocStatus(Guid.NewGuid().ToString())).errStr);
        }

        [Fact]
        public void CertificateNoLongerInTheStoreIsNotReadyAndForgotten()
        {
            var saved = LocalSettings.Instance.CryptoProArchApiCertSerial;
            try
            {
                // This serial matches no certificate in the store, so ReadyForAuth fails and also
                // clears the saved serial.
                LocalSettings.Instance.CryptoProArchApiCertSerial = "0102030405";
                Assert.False(new CryptoProArchApi().ReadyForAuth());
                Assert.Equal(string.Empty, LocalSettings.Instance.CryptoProArchApiCertSerial);
            }
            finally
            {
                // Restored so later tests in the collection find the fixture's certificate again.
                LocalSettings.Instance.CryptoProArchApiCertSerial = saved;
            }
        }
    }
}
