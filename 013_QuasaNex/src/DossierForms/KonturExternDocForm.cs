using QuasaNex.Forms.CommonForms;
using QuasaNex.Forms.TaxCom;

namespace QuasaNex.DossierForms
{
    /// <summary>The card of a Kontur.Extern document (opened in debug builds only): its requisites and files, read-only.</summary>
    public class KonturExternDocForm : TextView
    {
        public KonturExternDocForm(long docFlowId, bool isActiveEdit) : base("Документ Контур.Экстерн", TaxComForm.Describe(docFlowId)) { }
    }
}
