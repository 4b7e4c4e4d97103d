using System.Linq;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.Forms.TaxCom
{
    /// <summary>
    /// The card of a document received through TaxCom (or Kontur.Extern, see KonturExternDocForm): its requisites and
    /// the names of its files, read-only.
    /// </summary>
    public class TaxComForm : TextView
    {
        public TaxComForm(long docFlowId) : base("Документ", Describe(docFlowId)) { }

        internal static string Describe(long docFlowId)
        {
            var doc = new DocFlowFactory().GetDocumentBriefData(new[] { docFlowId }).FirstOrDefault();
            return doc == null ? "Документ не найден." :
                $"Документ: {doc.DocName}\r\nДата: {doc.Docdate:dd.MM.yyyy}\r\nФайлы:\r\n" +
                string.Join("\r\n", new MediaFactory().GetMedia(docFlowId).Select(m => "  " + m.FileName));
        }
    }
}
