/*
 * Checks data-layer rules that need no database: which operator statuses count as final, how the
 * scheme XML helper appends, removes and copes with malformed XML, that the licence check refuses
 * unsigned or badly signed licences, and how an Entity Framework connection string is cut down to
 * its provider part. The connection-string test changes a global setting and restores it in
 * finally, so tests that run later see the old value.
 */
using System.Linq;
using System.Text;
using QuasaNex.Core;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Scheme;
using RalleRo.Data;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.License;
using Xunit;

namespace RalleRo.Data.Tests
{
    public class DataRulesTests
    {
        /// <summary>
        /// For Diadoc, "Success" and "Error" are final whatever the Russian text, and "InProgress"
        /// is final only with the completion text. For SBIS, code 7 is final and code 3 is final
        /// with the finished-with-problems text, but "Success" is not. A scan flow is not finished
        /// even with Diadoc's completion text.
        /// </summary>
        [Theory]
        [InlineData(FlowType.DiadocFlow, "Success", null, true)]
        [InlineData(FlowType.DiadocFlow, "Error", null, true)]
        [InlineData(FlowType.DiadocFlow, "InProgress", "Документооборот завершен", true)]
        [InlineData(FlowType.DiadocFlow, "InProgress", "Требуется подпись", false)]
        [InlineData(FlowType.SbisFlow, "7", null, true)]
        [InlineData(FlowType.SbisFlow, "3", "Выполнение завершено с проблемами", true)]
        [InlineData(FlowType.SbisFlow, "Success", "Отправлен", false)]
        [InlineData(FlowType.ScanFlow, "Success", "Документооборот завершен", false)]
        public void IsStatusFinished_FollowsEachOperatorsFinalStatuses(FlowType flow, string status, string statusRus, bool finished)
        {
            Assert.Equal(finished, DbGeneral.IsStatusFinished(flow, status, statusRus));
        }

        [Fact]
        public void SchemeXml_AppendsOnlyNewNumericIdsAndRemoves()
        {
            var helper = new SchemeXmlHelper("<Scheme><File>5</File></Scheme>");

            // 5 is already present and is dropped, "x7" is not numeric and is dropped, and 9 is
            // appended with its name as the FileName attribute.
            var xml = helper.AppendDocuments(new[]
            {
                new DocumentToScheme { Id = "5", DocumentName = "again" },
                new DocumentToScheme { Id = "x7", DocumentName = "bad id" },
                new DocumentToScheme { Id = "9", DocumentName = "Акт" }
            });

            Assert.Equal(new long[] { 5, 9 }, new SchemeXmlHelper(xml).GetDocumentsIds());
            Assert.Contains("FileName=\"Акт\"", xml);
            Assert.Equal(new long[] { 9 }, new SchemeXmlHelper(new SchemeXmlHelper(xml).RemoveDocuments(new long[] { 5 })).GetDocumentsIds());
        }

        [Fact]
        public void SchemeXml_BrokenXmlHasNoDocuments()
        {
            // The File element is never closed, so the XML is malformed; the count is 0, and the
            // id list is null rather than empty.
            var helper = new SchemeXmlHelper("<Scheme><File>5</Scheme>");

            Assert.Equal(0, helper.GetDocumentCount());
            Assert.Null(helper.GetDocumentsIds());
        }

        [Fact]
        public void SchemeXml_BrokenXmlIsKeptOnRemove()
        {
            // On malformed XML, removal returns the input text unchanged.
            Assert.Equal("<Scheme><File>5</Scheme>", new SchemeXmlHelper("<Scheme><File>5</Scheme>").RemoveDocuments(new long[] { 5 }));
        }

        [Fact]
        public void SchemeXml_BrokenXmlIsKeptOnAppend()
        {
            var helper = new SchemeXmlHelper("<Scheme><File>5</Scheme>");

            // Setting a root attribute on broken XML does not change what append returns: still
            // the original text.
            helper.setRootAttribute("Case", "request");

            Assert.Equal("<Scheme><File>5</Scheme>", helper.AppendDocuments(new[] { new DocumentToScheme { Id = "9", DocumentName = "Акт" } }));
        }

        /// <summary>
        /// The first licence has no Signature element; the second has one in the XML-DSig namespace
        /// with an empty SignedInfo, so verification fails. The message must name the matching
        /// reason.
        /// </summary>
        [Theory]
        [InlineData("<License><RegCard/></License>", "не содержит информации о подписании")]
        [InlineData("<License><RegCard/><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo/><SignatureValue>AA==</SignatureValue></Signature></License>", "Ошибка проверки подписи")]
        public void CheckLicense_RefusesUnsignedOrBadlySignedLicence(string licence, string reason)
        {
            Assert.False(Licensing.CheckLicense(Encoding.UTF8.GetBytes(licence), out string message));
            Assert.Contains(reason, message);
        }

        [Fact]
        public void GetCurrentConnectionString_TakesTheProviderPart()
        {
            // The global setting is saved so the finally block can restore it.
            var old = ApplicationProperty.CustomConnectionString;
            try
            {
                ApplicationProperty.CustomConnectionString = "metadata=res://*/;provider=System.Data.SqlClient;provider connection string=\"data source=srv;initial catalog=Archive\"";
                // Only the quoted provider connection string is returned, without its quotes.
                Assert.Equal("data source=srv;initial catalog=Archive", DbContextBuilder.GetCurrentConnectionString());
            }
            finally
            {
                ApplicationProperty.CustomConnectionString = old;
            }
        }
    }
}
