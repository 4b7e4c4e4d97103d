/*
 * Entity recording one DocFlow's stay under a Nomenclature. The user is optional and both the in
 * and out dates are nullable, so a row can exist before either date is known.
 */
namespace RalleRo.Data
{
    using System;
    
    public class NomenclatureStory
    {
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public int NomenclatureId { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<System.DateTime> InDate { get; set; }
        public Nullable<System.DateTime> OutDate { get; set; }
        public string Remark { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual Nomenclature Nomenclature { get; set; }
        public virtual User User { get; set; }
    }
}
