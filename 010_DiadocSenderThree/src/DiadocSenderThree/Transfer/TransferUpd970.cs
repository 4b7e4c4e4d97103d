/*
 * Checks a source file against its schema and turns it into Diadoc title XML by parsing it through
 * the API, then regenerating it.
 */
using System;
using System.IO;
using Diadoc.Api.Proto.Events;

namespace DiadocSenderThree.Transfer
{
	public class TransferUpd970 : TransferUpd820
	{
		public TransferUpd970(FileInfo fileOper) : base(fileOper)
		{
		}

		/// <summary>
		/// Hides the base check rather than overriding it, so a call through a TransferUpd820
		/// reference runs the base version.
		/// </summary>
		public new bool CheckXsd()
		{
			return TestXsd("ON_NSCHFDOPPR_1_997_01_05_03_02.xsd");
		}

		public override GeneratedFile GenerateUpdXml(string orgBoxId, string function)
		{
			GeneratedFile file = null;
			// A correction element in the invoice data selects the revision title.
			var title = XmlDoc.Element("Файл")
				.Element("Документ")
				.Element("СвСчФакт")
				.Element("ИспрСчФ") != null ? "UniversalTransferDocumentRevision" : "UniversalTransferDocument";
			try
			{
				// On Windows, the extended-length prefix allows reading paths past the usual
				// length limit.
				var data = File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + FileOper.FullName);
				var content = DiadocApiAction.DiadocInstance.CurrentApi.Api.ParseTitleXml(
					DiadocApiAction.DiadocInstance.CurrentApi.AuthToken,
					orgBoxId, title, function, "utd970_05_03_01", 0, data);
				file = DiadocApiAction.DiadocInstance.CurrentApi.Api.GenerateTitleXml(
					DiadocApiAction.DiadocInstance.CurrentApi.AuthToken,
					orgBoxId,
					title, function, "utd970_05_03_01", 0, content, false, null, null, null);
			}
			catch (Exception er)
			{
				_logger.Error(er, "Ошибка генерации УПД");
			}
			// Null when reading or either API call fails.
			return file;
		}
	}
}
