using QuasaNex.Domain.Items.MainTreeView;

namespace QuasaNex.Domain.Items.TaxCom
{
    /// <summary>
    /// A TaxCom document as shown in the document band: the common review fields plus TaxCom's flow id
    /// and reglament code.
    /// </summary>
    public class TaxComDocReview : DocReview
    {
        public string DocFlowId { get; set; }
        public string ReglamentCode { get; set; }
    }
}
