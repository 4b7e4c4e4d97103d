/*
 * Tests the GOST signature helpers on signatures made by GostTestSigner: matching a detached
 * signature to its content, reading signer details from a decoded GostSignedCms, stamping a PDF
 * with a signature table, and the CryptoShuffle round trip. Each GostTestSigner makes a new key
 * and certificate, so no installed certificate is needed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Text;
using GostCryptography.Pkcs;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.PdfStamper;
using UglyToad.PdfPig;
using Xunit;

namespace QuasaNex.Core.Tests
{
    public class CryptoTests
    {
        /// <summary>
        /// Fixed content; the mismatch case differs from it by one character.
        /// </summary>
        private static readonly byte[] Document = Encoding.UTF8.GetBytes("Счет-фактура № 117 от 15.01.2024");

        [Fact]
        public void SignMatch_AcceptsTheSignedDocumentOnly()
        {
            var sign = new GostTestSigner().SignDetached(Document);

            Assert.True(SignFilesHelper.SignMatch(Document, sign));
            Assert.False(SignFilesHelper.SignMatch(Encoding.UTF8.GetBytes("Счет-фактура № 118 от 15.01.2024"), sign));
            // Bytes that are not CMS at all give false rather than an exception.
            Assert.False(SignFilesHelper.SignMatch(Document, Encoding.UTF8.GetBytes("not a signature")));
        }

        [Fact]
        public void SignatureInfo_ReportsSignerAndVerifiedStatus()
        {
            // true marks the CMS as detached, so the content comes from the ContentInfo, not from
            // the signature bytes.
            var cms = new GostSignedCms(new ContentInfo(Document), true);
            cms.Decode(new GostTestSigner().SignDetached(Document));

            var info = CryptoHelper.GetSignatureInfo(cms).Single();

            Assert.Equal("Подпись верна", info.VerifyStatus);
            Assert.Equal("Отсоединенная", info.SignType);
            // Subject is read as name/value pairs; this value is the SURNAME part of
            // GostTestSigner's default subject.
            Assert.Contains(("Фамилия", "Петров"), info.Subject);
            Assert.NotEqual(string.Empty, info.CreateDateTime);
        }

        [Fact]
        public void StampPdf_AddsSignatureTableToTheCopy()
        {
            var pdf = File.ReadAllBytes(Path.Combine("Data", "sample.pdf"));
            var cms = new GostSignedCms(new ContentInfo(pdf), true);
            cms.Decode(new GostTestSigner().SignDetached(pdf));

            // Returns new PDF bytes, which are opened with PdfPig so the original and added text
            // can both be checked.
            var stamped = BeatSignStampPdf.AddCommentsToFile_NewPage(pdf, new List<GostSignedCms> { cms });

            using (var doc = PdfDocument.Open(stamped))
            {
                // All pages' text is joined, so the table is found whichever page it is on.
                var text = string.Concat(doc.GetPages().Select(p => p.Text));
                Assert.Contains("Sample document for stamping", text);
                Assert.Contains("Владелец сертификата", text);
                Assert.Contains("Петров", text);
            }
        }

        [Fact]
        public void CryptoShuffle_RoundTrip()
        {
            var shuffle = new CryptoShuffle();
            var hidden = shuffle.Shuffle("ключ-API 123");

            Assert.NotEqual("ключ-API 123", hidden);
            Assert.Equal("ключ-API 123", shuffle.Unshuffle(hidden));
            // Input that is not Base64 gives an empty string instead of throwing.
            Assert.Equal(string.Empty, shuffle.Unshuffle("not base64!"));
        }
    }
}
