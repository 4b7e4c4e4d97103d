/*
 * Table tests of small helpers: file masks turned into regexes, four-part version comparison, zip
 * entry names read in a given code page, and XmlExtract's detection of document type, number, date
 * and parties from document XML.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using QuasaNex.Core.Arch;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Helpers;
using Xunit;

namespace QuasaNex.Core.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// The whole name must match, ignoring case. A name that ends in .sig fails *.xml, ? stands
        /// for exactly one character, and + and parentheses are matched literally.
        /// </summary>
        [Theory]
        [InlineData("*.xml", "ON_NSCHFDOPPR_1.XML", true)]
        [InlineData("*.xml", "file.xml.sig", false)]
        [InlineData("doc?.pdf", "doc1.pdf", true)]
        [InlineData("doc?.pdf", "doc12.pdf", false)]
        [InlineData("a+b(1).txt", "a+b(1).txt", true)]
        public void FileMask_MatchesLikeWindows(string mask, string name, bool matches)
        {
            Assert.Equal(matches, FileMaskHelper.FileMasksToRegex(mask).IsMatch(name));
        }

        /// <summary>
        /// Parts compare as numbers, not text: 10 beats 9, giving 1, and 1 is below 10, giving -1.
        /// A three-part version against a four-part one gives -2, not just a sign.
        /// </summary>
        [Theory]
        [InlineData("1.2.3.4", "1.2.3.4", 0)]
        [InlineData("1.10.0.0", "1.9.9.9", 1)]
        [InlineData("2.0.0.1", "2.0.0.10", -1)]
        [InlineData("1.2.3", "1.2.3.4", -2)]
        public void VersionComparer_ComparesFourParts(string v1, string v2, int expected)
        {
            Assert.Equal(expected, VersionComparer.Compare(v1, v2));
        }

        [Fact]
        public void Zipper_ListsEntriesInTheGivenEncoding()
        {
            // Code page 866 encodes Cyrillic differently from UTF-8, so the name reads back
            // correctly only if GetEntries uses the encoding given.
            var encoding = Encoding.GetEncoding(866);
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            // The archive is written with that encoding for entry names and is closed before it is
            // read.
            using (var zip = new ZipArchive(File.Create(file), ZipArchiveMode.Create, false, encoding))
                using (var w = new StreamWriter(zip.CreateEntry("Счет.xml").Open()))
                    w.Write("<a/>");

            var entries = Zipper.GetEntries(new FileInfo(file), encoding);

            Assert.Equal(new[] { "Счет.xml" }, entries.Select(e => e.FullName));
        }

        [Fact]
        public void XmlExtract_FindsTypeAndPartiesOfUpd()
        {
            var result = XmlExtract.GetXmlAttribute(File.ReadAllBytes(Path.Combine("Data", "upd.xml")));

            Assert.Equal(XmlDocType.Upd, result.DocType);
            Assert.Equal("117", result.DocNum);
            Assert.Equal("15.01.2024", result.DocDate);
            Assert.Equal("7700000001", result.OrgInn);
            Assert.Equal("Иванов Иван Иванович", result.CounterName);
            // The title combines the type, number and date found.
            Assert.Equal("УПД № 117 от 15.01.2024", result.Title);
        }

        [Fact]
        public void XmlExtract_FindsNumberAndDateOfUkd()
        {
            var result = XmlExtract.GetXmlAttribute(Encoding.UTF8.GetBytes("<Файл><Документ КНД=\"1115133\" Функция=\"КСЧФ\"><СвКСчФ НомерКСчФ=\"8\" ДатаКСчФ=\"05.04.2024\"/></Документ></Файл>"));

            Assert.Equal(XmlDocType.Ukd, result.DocType);
            Assert.Equal("УКД № 8 от 05.04.2024", result.Title);
        }

        [Fact]
        public void XmlExtract_ReturnsNullForUnknownOrBrokenXml()
        {
            // An unknown KND code and text that is not XML both give null rather than an
            // exception.
            Assert.Null(XmlExtract.GetXmlAttribute(Encoding.UTF8.GetBytes("<Файл><Документ КНД=\"0000000\"/></Файл>")));
            Assert.Null(XmlExtract.GetXmlAttribute(Encoding.UTF8.GetBytes("<not xml")));
        }
    }
}
