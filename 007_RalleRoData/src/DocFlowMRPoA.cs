namespace RalleRo.Data
{
    /// <summary>
    /// Link of a document flow to a machine-readable power of attorney.
    /// </summary>
    public class DocFlowMRPoA
    {
        public long Id { get; set; }
        public long DocflowId { get; set; }
        public System.Guid MRPoAGuid { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual MRPowerOfAttorney MRPowerOfAttorney { get; set; }
    }
}
