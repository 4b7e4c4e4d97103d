/*
 * Checks ConnectorControler's licence lookups by INN: the organization name, the connector names,
 * the contract record for one connector, and whether an import on a given date is allowed under
 * each connector's list. InterfaceTableImport's own list is checked beside them. Each test runs
 * after the static constructor has reset the private static dllPath, so every lookup reads the
 * library in this build's output.
 */
using RENBERIO.LannoZo.Client.Connectors.Common.Declare;
using RENBERIO.LannoZo.Client.Connectors.Controler;
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Connectors.Tests
{
    // Through ConnectorControler, which loads QuasaNex_UniversalConnector.dll beside the running program by reflection.
    public class ConnectorControlerTests
    {
        // Beside the running program is, under the test host, the SDK's folder: point the controller at this build's output instead.
        static ConnectorControlerTests() => typeof(ConnectorControler).GetField("dllPath", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuasaNex_UniversalConnector.dll"));

        /// <summary>
        /// An INN with no entry is expected to give an empty string, not null.
        /// </summary>
        [Theory]
        [InlineData("7710541631", "АО «Северный Архив»")]
        [InlineData("1234567890", "")]
        public void OrgNameByInn(string inn, string name) => Assert.Equal(name, ConnectorControler.orgNameByInn(inn));

        [Fact]
        public void ConnectorNamesByInn()
        {
            // The array is compared in order, so a second connector licensed for this INN would
            // fail the assertion.
            Assert.Equal(new[] { connectorLicNames.ConnectorCriptoPro }, ConnectorControler.connectorNamesByInn("9900000000"));
            Assert.Empty(ConnectorControler.connectorNamesByInn("1234567890"));
        }

        [Fact]
        public void ByInnAndConnectorName()
        {
            // Assert.IsType both checks that the result is exactly InnKpp and casts it, so KPP and
            // ContractNo can be read; an unknown connector name gives null instead.
            var ik = Assert.IsType<InnKpp>(ConnectorControler.byInnAndConnectorName("7710541631", connectorLicNames.ConnectorCriptoPro));
            Assert.Equal("774301001", ik.KPP);
            Assert.Equal("372025", ik.ContractNo);
            Assert.Null(ConnectorControler.byInnAndConnectorName("7710541631", "no such connector"));
        }

        /// <summary>
        /// Date and flag are passed as text. With the flag "TRUE", a date after the end date but in
        /// the same year still passes, so the flag is read regardless of case and compares only the
        /// year. A date that is not dd.MM.yyyy is refused rather than read another way.
        /// </summary>
        [Theory]
        [InlineData("9900000000", "31.12.2099", "false", true)]  // no end date
        [InlineData("7710541631", "30.06.2027", "false", true)]  // last day still permitted
        [InlineData("7710541631", "01.07.2027", "false", false)] // ended
        [InlineData("7710541631", "31.12.2027", "TRUE", true)]   // year only
        [InlineData("1234567890", "01.01.2026", "false", false)] // not licensed
        [InlineData("7710541631", "2027-06-30", "false", false)] // date not dd.MM.yyyy
        public void ImportFromCriptoProArxiv(string inn, string date, string yearOnly, bool permitted) =>
            Assert.Equal(permitted, ConnectorControler.ImportFromCriptoProArxiv(inn, date, yearOnly));

        [Theory]
        [InlineData("7750005588", "01.01.2024", false)]
        [InlineData("7744000302", "30.06.2028", true)]
        public void ImportFromPreviouslyExportedExcelFileConnectorPermits(string inn, string date, bool permitted) =>
            Assert.Equal(permitted, ConnectorControler.ImportFromPreviouslyExportedExcelFileConnectorPermits(inn, date, "false"));

        /// <summary>
        /// Lists are kept per connector: an INN allowed above by the previously-exported-Excel
        /// connector can be refused here.
        /// </summary>
        [Theory]
        [InlineData("7744000302", "01.07.2024", false)] // its own list ends 30.06.2024
        [InlineData("6608003052", "31.03.2027", true)]
        public void PermitsConnectorImportFromExcelTraceableIItem(string inn, string date, bool permitted) =>
            Assert.Equal(permitted, ConnectorControler.PermitsConnectorImportFromExcelTraceableIItem(inn, date, "false"));

        /// <summary>
        /// InterfaceTableImport is called directly, not through the controller, and an INN allowed
        /// by another connector is expected to be absent from its list.
        /// </summary>
        [Fact]
        public void InterfaceTableImportChecksItsList()
        {
            Assert.True(RENBERIO.LannoZo.Client.Connectors.InterfaceTableImport.InterfaceTableImport.containsINN("7713076301", "31.12.2026", "false"));
            Assert.False(RENBERIO.LannoZo.Client.Connectors.InterfaceTableImport.InterfaceTableImport.containsINN("7744000302", "31.12.2026", "false"));
        }
    }
}
