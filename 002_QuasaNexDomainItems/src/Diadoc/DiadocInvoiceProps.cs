/*
 * Carries invoice details for one record as plain settable properties.
 */
using System;

namespace QuasaNex.Domain.Items.Diadoc
{
    public class DiadocInvoiceProps
    {
        public long Id { get; set; }

        public DateTime? DocumentDate { get; set; }

        public string DocumentNumber { get; set; }

        public string Short_Name { get; set; }

        public string Inn { get; set; }

        public string Kpp { get; set; }

        /// <summary>
        /// Both sums are nullable doubles, so a missing amount stays null rather than zero.
        /// </summary>
        public double? SumAll { get; set; }

        public double? SumTax { get; set; }
    }
}
