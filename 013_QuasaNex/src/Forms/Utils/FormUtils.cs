// The helpers the book collation form (BookCollation) calls:
// the "all files" mask of its open dialog and the card of an archive document by its flow id.
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Forms.DiadocForms;

namespace QuasaNex.Forms.Utils
{
    public static class FormUtils
    {
        public const string alFilter = "*.*";

        /// <summary>Карточка документа Диадок архива; null, если такого документа нет</summary>
        public static Form getDocForm(long flowId) =>
            new DiadocFlowFactory().GetDiadocFlowList(flowId).Any() ? new DiadocDocForm(flowId, false) : null;
    }
}
