/*
 * Plain settable filter values: a date span, flow types and a flag, with no checks between them.
 */
using QuasaNex.Domain.Items.DocFlow;
using System;
using System.Collections.Generic;

namespace RalleRo.Data.Factories.FactNomenclature
{
    public class NomencCriteria
    {
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Null until assigned; no list is created here.
        /// </summary>
        public List<FlowType> Flows { get; set; }
        public bool AllDocument { get; set; }
    }
}
