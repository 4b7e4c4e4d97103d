/*
 * Holds one book entry's organisation, tax identifiers, document number, date and sums, trimming
 * each string on assignment.
 */
using System;
using System.Windows.Forms;
using DiadocCollation.ExcelExchange;
using RalleRo.Data;

namespace DiadocCollation {
	public class BookProperties {
		private string _org;
		public string Org {
			get => _org;
			// Trim is called on the assigned value, so assigning null throws a
			// NullReferenceException.
			set => _org = value.Trim();
		}

		private string _inn;
		public string Inn {
			get => _inn;
			set => _inn = value.Trim();
		}

		private string _kpp;
		public string Kpp {
			get => _kpp;
			set => _kpp = value.Trim();
		}

		private string _dn;
		public string DocNo {
			get => _dn;
			set => _dn = value.Trim();
		}

		public DateTime? DocDate{ get; set; }

		public decimal? SumAll { get; set; }
		public decimal? SumTax { get; set; }

		/// <summary>
		/// Requires a date, an organisation, a document number and an INN of 10 or 12 characters;
		/// an empty KPP passes only with a 12-character INN, so a 10-character INN with an empty
		/// KPP fails.
		/// </summary>
		public bool IsValid =>
			DocDate.HasValue
			&& !string.IsNullOrEmpty(Org)
			&& !string.IsNullOrEmpty(Inn)
			&& (10 == Inn.Length || 12 == Inn.Length)
			&& (!string.IsNullOrEmpty(Kpp) || 12 == Inn.Length)
			&& !string.IsNullOrEmpty(DocNo);
	}
}
