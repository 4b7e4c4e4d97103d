/*
 * Handles universal correction documents. CheckXsd validates against the correction schema.
 * GenerateUkdXml parses the file into title content for the sender box and the given function,
 * then generates the title XML from that content; any error is logged and gives null.
 */
using System;
using System.IO;
using Diadoc.Api.Proto.Events;
using DiadocApiAction;

namespace DiadocSenderThree.Transfer
{
    public class TransferUkd736 : Transfer
    {
        public TransferUkd736(FileInfo fileOper) : base(fileOper)
        {
        }

        public bool CheckXsd()
        {
            return TestXsd(@"ON_NKORSCHFDOPPR_1_996_03_05_01_02.xsd");
        }

        public GeneratedFile GenerateUkdXml(string orgBoxId, string function)
        {
            GeneratedFile result = null;
            try
            {
                var content = System.IO.File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + FileOper.FullName);
                // Parsing and generation both use AuthToken and run against the
                // sender box with document version 0.
                var parsedContent = DiadocInstance.CurrentApi.Api.ParseTitleXml(DiadocInstance.CurrentApi.AuthToken, orgBoxId, @"UniversalCorrectionDocument", function, @"ucd736_05_01_01", 0, content);
                // Generation names ucd736_05_01_02, while parsing named ucd736_05_01_01; the
                // parsed content carries the data from one to the other.
                result = DiadocInstance.CurrentApi.Api.GenerateTitleXml(DiadocInstance.CurrentApi.AuthToken, orgBoxId, @"UniversalCorrectionDocument", function, @"ucd736_05_01_02", 0, parsedContent);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, @"Ошибка генерации УКД");
            }

            return result;
        }
    }
}
