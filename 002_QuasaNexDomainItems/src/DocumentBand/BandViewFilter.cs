/*
 * Groups three sets of boolean switches for a document band view: flow source, route direction and
 * annulment state.
 */
namespace QuasaNex.Domain.Items.DocumentBand
{
    public class BandViewFilter
    {
        public FlowFilter FlowFilter { get; set; }
        public RouteFilter RouteFilter { get; set; }
        public DocStateFilter DocStateFilter { get; set; }
    
        /// <summary>
        /// Creates all three sub-filters, so callers can set flags without null checks. Every flag
        /// starts false.
        /// </summary>
        public BandViewFilter()
        {
            FlowFilter = new();
            RouteFilter = new();
            DocStateFilter = new();
        }
    }

    public class FlowFilter
    {
        /// <summary>
        /// ViewAll sits beside the individual flags, and nothing in these classes keeps it
        /// consistent with them. The code that reads the filter decides which one takes precedence.
        /// </summary>
        public bool ViewAll { get; set; }
        public bool ViewScan { get; set; }    
        public bool ViewDiadoc { get; set; }   
        public bool ViewSbis { get; set; }    
        public bool ViewTaxCom { get; set; }
        public bool ViewKias { get; set; }
        public bool ViewKonturExtern { get; set; }
    }

    public class RouteFilter
    {
        public bool ViewAll { get; set; }
        public bool ViewInbound { get; set; }    
        public bool ViewOutbound { get; set; }   
        public bool ViewInner { get; set; }    
        public bool ViewNone { get; set; }    
    }

    public class DocStateFilter
    {
        public bool ViewAll { get; set; }
        public bool ViewAnnul { get; set; }    
        public bool ViewNonAnnul { get; set; }   
        public bool ViewRequestAnnul { get; set; }    
    }
}
