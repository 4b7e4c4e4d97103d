/*
 * Entity for one record with two party identifiers and a validity span, linked to many
 * DocFlowMRPoA rows; the constructor starts that collection empty so callers can add without a
 * null check.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class MRPowerOfAttorney
    {
        public MRPowerOfAttorney()
        {
            this.DocFlowMRPoA = new HashSet<DocFlowMRPoA>();
        }
    
        public System.Guid MRPoAId { get; set; }
        public string InnPrincipal { get; set; }
        public string InnConfidant { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public System.DateTime BeginDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string StorageSystem { get; set; }
    
        public virtual ICollection<DocFlowMRPoA> DocFlowMRPoA { get; set; }
    }
}
