/*
 * Join row tying one Media, exposed as Medium, to one TaxComContainer by two long ids.
 */
namespace RalleRo.Data
{
    public class TaxComContainerMediaLink
    {
        public long Id { get; set; }
        public long MediaId { get; set; }
        public long ContainerId { get; set; }
    
        public virtual Media Medium { get; set; }
        public virtual TaxComContainer TaxComContainer { get; set; }
    }
}
