using QuasaNex.Domain.Items.Scheme;

namespace QuasaNex.Forms.SearchForm
{
    /// <summary>The portfolio the search form adds its found documents to (opened from a portfolio node of the main tree).</summary>
    public class BriefCaseProps
    {
        public int SimpleBagId { get; set; }
        public SchemeOne Scheme { get; set; }
    }
}
