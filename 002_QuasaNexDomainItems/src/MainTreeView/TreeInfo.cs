/*
 * TreeInfo is the base card data for a document: the document-flow date, the organisation with INN
 * and KPP, the optional counterparty with INN and KPP, and a department.
 */
using System;

namespace QuasaNex.Domain.Items.MainTreeView
{
    //  Document base info - карточка
    public class TreeInfo
    {
        public DateTime DocFlowDate { get; set; }

        public int OrgId { get; set; }
        public string OrgName { get; set; }
        public string OrgInn { get; set; }
        public string OrgKpp { get; set; }


        //  Контрагент, инн, кпп
        public int? CounterId { get; set; }
        public string CounterName { get; set; }
        public string CounterInn { get; set; }
        public string CounterKpp { get; set; }
        /// <summary>
        /// DepartmentId is a string here, as it is in DocReview.
        /// </summary>
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
    }
}
