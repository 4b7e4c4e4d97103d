/*
 * Entity for a container tied to one DocFlow by the non-nullable DocFlow_Id, and to Media rows
 * through TaxComContainerMediaLink; the constructor starts that collection empty.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class TaxComContainer
    {
        public TaxComContainer()
        {
            this.TaxComContainerMediaLinks = new HashSet<TaxComContainerMediaLink>();
        }
    
        public long Id { get; set; }
        public long DocFlow_Id { get; set; }
        public Nullable<int> Direction { get; set; }
        public Nullable<System.DateTime> DocDate { get; set; }
        public string TransactionCode { get; set; }
        public string Type { get; set; }
        public Nullable<bool> ResignRequired { get; set; }
        public string InternalId { get; set; }
        /// <summary>
        /// There is no navigation to a parent here; ParentDocumentInternalId is a plain string.
        /// </summary>
        public string ParentDocumentInternalId { get; set; }
        public string ExternalIdentifier { get; set; }
        /// <summary>
        /// Sender_ID and Receiver_ID are nullable longs with no navigation here.
        /// </summary>
        public Nullable<long> Sender_ID { get; set; }
        public Nullable<long> Receiver_ID { get; set; }
        public string Title { get; set; }
        public string Comment { get; set; }
        public Nullable<bool> PrimaryDocument { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual ICollection<TaxComContainerMediaLink> TaxComContainerMediaLinks { get; set; }
    }
}
