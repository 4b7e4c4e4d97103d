/*
 * Exercises the KIAS document store by hand: a document with one fixed id is created, saved,
 * re-read, given more statuses and deleted through FactoryKiasDocuments. Test documents are filled
 * with fixed field values and the bytes of two local files, so every create call needs those files
 * to exist.
 */
using System;
using System.IO;
using System.Linq;

using QuasaNex.Domain.Items.KIAS;

namespace RalleRo.Data.Factories.KIAS
{
    public class kiasDebug
    {
        private static readonly Guid CDocId = Guid.Parse("40aa7c4a-9309-0515-e063-c2204f0af3cd");

        /// <summary>
        /// Saving again happens only after the delete call reports success, and the delete-all call
        /// likewise gates the second save.
        /// </summary>
        public void testDelete()
        {
            if (FactoryKiasDocuments.deleteKiasDocument(CDocId))
            {
                execCreateSave();
                if (FactoryKiasDocuments.deleteAllKiasDocuments(""))
                {
                    execCreateSave();
                }
            }
        }

        public void execNewDocStatus()
        {
            FactoryKiasDocuments.setKiasDocStatus(CDocId, "extended", 0, "нет ошибок");
        }

        /// <summary>
        /// Takes the first stored document, or builds a new one when the store is empty; an
        /// existing document gets two more statuses before saving.
        /// </summary>
        public void execReadUpdateSave()
        {
            KiasDocument kiasDoc;

            kiasDoc = FactoryKiasDocuments.getKiasDocuments().FirstOrDefault();
            if (kiasDoc == null)
                kiasDoc = createKiasDoc();
            else
                appendKiasDocStatus(kiasDoc, 2);

            FactoryKiasDocuments.saveKiasDocument(kiasDoc);
        }

        public void execRead()
        {
            var kiasDocs = FactoryKiasDocuments.getKiasDocuments();
            var kiasDocCount = kiasDocs.Count();
            var kiasDoc = kiasDocs.FirstOrDefault();
        }

        public void execCreateSave()
        {
            FactoryKiasDocuments.saveKiasDocument(createKiasDoc());
        }

        /// <summary>
        /// Copies the whole file into ms and rewinds it to 0 so that later readers start at the
        /// first byte; opening a missing file throws.
        /// </summary>
        private void File2MemoryStream(string fileName, Stream ms)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                fileStream.CopyTo(ms);
                ms.Position = 0;
            }
        }

        private KiasDocument createKiasDoc()
        {
            // DocNo is the file name with its folder and extension stripped. The dates are parsed
            // with one fixed format, and the null provider means the current culture is used.
            var kd = new KiasDocument
            {
                DocId = CDocId,
                DocNo = Path.GetFileNameWithoutExtension("C:\\Wellaren\\EXCEL\\FATCA\\FATCA Sponsor\\last_FATCA_8966_пример_для_УК_20250212.xlsx"),
                DocDate = DateTime.ParseExact("2025-10-08T21:02:19", "yyyy-MM-dd'T'HH:mm:ss", null),
                ActNo = "987-654/321",
                ActDate = DateTime.Now,
                DocCreateDate = DateTime.ParseExact("2024-10-22T16:11:00", "yyyy-MM-dd'T'HH:mm:ss", null),
                DocSignDate = DateTime.ParseExact("2024-10-22T16:19:44", "yyyy-MM-dd'T'HH:mm:ss", null),
                DocType = "testDocType",
                Dept = "7071 Отдел информационных технологий",
                SubjectId = "40aa7c4a-930a-0515-e063-c2204f0af3cd",
                SubjectName = "ПЕТРОВ П.П."
            };

            File2MemoryStream(
                "C:\\Wellaren\\EXCEL\\FATCA\\FATCA Sponsor\\last_FATCA_8966_пример_для_УК_20250212.xlsx",
                kd.Doc
            );

            File2MemoryStream(
                "C:\\Wellaren\\водяная луна.txt",
                kd.DocSign
            );

            // A fresh document has no statuses, so this adds two, numbered 0 and 1.
            appendKiasDocStatus(kd, 2);

            return kd;
        }

        /// <summary>
        /// Numbering continues from the current status count. On an empty list, i runs 0 and 1,
        /// giving one loaded status with code 0 and one revoked status with code 1. With two
        /// statuses already present, it adds codes 2 and 3, both revoked.
        /// </summary>
        private void appendKiasDocStatus(KiasDocument kd, int count)
        {
            int k = kd.KiasDocStatuses.Count;
            for (int i = k; i < k + count; i++)
            {
                var kds = new KiasDocStatus
                {
                    Status = i == 0 ? "loaded" : "revoked",
                    ErrorCode = i,
                    Error = i == 0 ? "нет ошибок" : "ошибка : " + i
                };
                kd.KiasDocStatuses.Add(kds);
            }
        }
    }
}
