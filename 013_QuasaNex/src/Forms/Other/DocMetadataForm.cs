using System.Linq;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.Forms.Other
{
    /// <summary>The metadata kept for a document (storage date, signature validity, ...), shown as text.</summary>
    public class DocMetadataForm : TextView
    {
        public DocMetadataForm(long docId)
            : base("Метаданные документа", string.Join("\r\n", new DocFlowMetadataFactory().FetchDocMetadata(docId)
                .Select(m => $"{m.Alias}{(string.IsNullOrEmpty(m.AdditionalAlias) ? "" : " (" + m.AdditionalAlias + ")")}: {m.Value}"))) { }
    }
}
