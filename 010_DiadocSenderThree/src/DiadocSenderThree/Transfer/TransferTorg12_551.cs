/*
 * Handles Torg-12 seller titles the same way: a schema check, then the file is parsed and
 * regenerated as a seller title through the Diadoc API.
 */
using System;
using System.IO;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using DiadocApiAction;

namespace DiadocSenderThree.Transfer
{
    public class TransferTorg12_551 : Transfer
    {
        public TransferTorg12_551(FileInfo fileOper) : base(fileOper)
        {
        }

        public bool CheckXsd()
        {
            return TestXsd(@"DP_TOVTORGPR_1_992_01_05_01_04.xsd");
        }

        public GeneratedFile GenerateTorg12SellerTitle()
        {
            // The file is read before the try, so a read error reaches the caller, while API
            // errors are logged and turned into null.
            var content = System.IO.File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + FileOper.FullName);
            try
            {
                Torg12SellerTitleInfo titleInfo = DiadocInstance.CurrentApi.Api.ParseTorg12SellerTitleXml(content);
                return DiadocInstance.CurrentApi.Api.GenerateTorg12XmlForSeller(DiadocInstance.CurrentApi.AuthToken, titleInfo, false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, @"Ошибка генерации Торг12 551");
                return null;
            }
        }
    }
}
