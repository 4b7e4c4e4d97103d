/*
 * Maps each ScanDocumentType value to its Russian display label. The dictionary is a public static
 * field, so any code can read or change the shared entries.
 */
using System.Collections.Generic;
using QuasaNex.Domain.Items.Dossier;

namespace RalleRo.Data.Factories.FactDossier
{
    public class ScanDocumentTypeFactory
    {
        public static Dictionary<ScanDocumentType, string> ScanDocTypes =
            new Dictionary<ScanDocumentType, string>()
            {
                {ScanDocumentType.ScanDocument, "Скан-копия на диске"},
                {ScanDocumentType.DiscDocument, "Документ на диске"},
                {ScanDocumentType.AstralEdo, "Документ из Астрал ЭДО"},
                {ScanDocumentType.TaxcomFiler, "Документ из Такском.Файлер"},
                {ScanDocumentType.DocRobot, "Документ из Докробот" }
            };
    }
}
