/*
 * Handles acceptance certificate seller titles. CheckXsd validates the loaded XML against its
 * schema; GenerateActXml then passes the file's bytes to the Diadoc API, which parses them into a
 * seller title and generates the title XML. On any failure it logs the error and returns null.
 */
using System;
using System.IO;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using DiadocApiAction;

namespace DiadocSenderThree.Transfer
{
    public class TransferAct552 : Transfer
    {
        public TransferAct552(FileInfo fileOper) : base(fileOper)
        {
        }

        public bool CheckXsd()
        {
            return TestXsd(@"DP_REZRUISP_1_990_01_05_01_02.xsd");
        }

        public GeneratedFile GenerateActXml()
        {
            GeneratedFile result = null;
            try
            {
                // On Windows the \\?\ prefix gives an extended-length path, so files with long
                // full names can still be read.
                var content = System.IO.File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + FileOper.FullName);
                AcceptanceCertificateSellerTitleInfo titleInfo = DiadocInstance.CurrentApi.Api.ParseAcceptanceCertificateSellerTitleXml(content);
                result = DiadocInstance.CurrentApi.Api.GenerateAcceptanceCertificateXmlForSeller(DiadocInstance.CurrentApi.AuthToken, titleInfo, false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, @"Ошибка генерации акта 552");
            }

            return result;
        }
    }
}
