/*
 * Predicate for the dossier document form that accepts a document type only when its Id equals the
 * current row's DocTypeId.
 */
using System.Windows.Forms;
using QuasaNex.Domain.Items.DocumentType;



namespace QuasaNex.DossierForms
{
    public partial class DossierDocForm : Form
    {
        private bool MatchesDossierDocType(GeneralDocType f) // ФИЛЬТР ПО ТИПУ ДОКУМЕНТА.
        {
            return f.Id == DossierRow.DocTypeId;
        }
    }
}
