/*
 * Handles universal transfer documents. CheckXsd validates against the UPD schema. GenerateUpdXml
 * decides from the loaded XML whether the document is a revision, records that choice as
 * TypeNamedId, and then parses and regenerates the title through the Diadoc API under one format
 * version. Failures inside the API calls are logged and yield null.
 */
using System;
using System.IO;
using Diadoc.Api.Proto.Events;
using DiadocApiAction;

namespace DiadocSenderThree.Transfer
{
    public class TransferUpd820 : Transfer
    {
        public TransferUpd820(FileInfo fileOper) : base(fileOper)
        {
        }

        public bool CheckXsd()
        {
            return TestXsd(@"ON_NSCHFDOPPR_1_997_01_05_01_01.xsd");
        }

        /// <summary>
        /// The document type the title is generated as; set by GenerateUpdXml.
        /// </summary>
        public string TypeNamedId { get; private set; }

        public virtual GeneratedFile GenerateUpdXml(string orgBoxId, string function)
        {
            GeneratedFile result = null;
            // A present ИспрСчФ element marks a revision. This lookup runs before the try, so
            // XmlDoc must be loaded and contain the Файл/Документ/СвСчФакт path, or the exception
            // reaches the caller. TypeNamedId is also set even when generation fails later.
            var rtype = TypeNamedId = XmlDoc.Element("Файл").Element("Документ").Element("СвСчФакт").Element("ИспрСчФ") != null ? "UniversalTransferDocumentRevision" : "UniversalTransferDocument";
            try
            {
                var content = System.IO.File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + FileOper.FullName);
                var parsedContent = DiadocInstance.CurrentApi.Api.ParseTitleXml(DiadocInstance.CurrentApi.AuthToken, orgBoxId, rtype, function, @"utd820_05_01_01", 0, content);
                result = DiadocInstance.CurrentApi.Api.GenerateTitleXml(DiadocInstance.CurrentApi.AuthToken, orgBoxId, rtype, function, @"utd820_05_01_01", 0, parsedContent);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, @"Ошибка генерации УПД");
            }

            return result;
        }
    }
}
