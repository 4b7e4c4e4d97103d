using System.Windows.Forms;
using RalleRo.Data;

namespace QuasaNex.Services.ClearDb
{
    /// <summary>
    /// The debug tool "Очистка базы данных": after a confirmation removes every document of the archive with
    /// its files and the records that refer to the documents; organizations, references and settings stay.
    /// </summary>
    public static class ClearDbService
    {
        /// <summary>Returns true when the documents were removed, false when the user declined.</summary>
        public static bool ExecuteClear()
        {
            if (MessageBox.Show("Удалить из базы данных все документы с их файлами?\nОперацию нельзя отменить.", "Очистка базы данных",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return false;
            using (var db = DbContextBuilder.Build())
            {
                db.NomenclatureStory.RemoveRange(db.NomenclatureStory);
                db.TagRelDocument.RemoveRange(db.TagRelDocument);
                db.DocflowCertificate.RemoveRange(db.DocflowCertificate);
                db.DocFlowMetadata.RemoveRange(db.DocFlowMetadata);
                db.DocFlowMRPoA.RemoveRange(db.DocFlowMRPoA);
                db.DealStory.RemoveRange(db.DealStory);
                db.ArchiveInterDoc.RemoveRange(db.ArchiveInterDoc);
                db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel);
                db.CpArchDocFlow.RemoveRange(db.CpArchDocFlow);
                db.InterMedia.RemoveRange(db.InterMedia);
                db.DocFlow.RemoveRange(db.DocFlow);
                db.Media.RemoveRange(db.Media);
                db.SaveChanges();
            }
            return true;
        }
    }
}
