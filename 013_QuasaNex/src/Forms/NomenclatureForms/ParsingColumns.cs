/*
 * A plain holder of eight settable string properties, each null until assigned, with no validation
 * or logic of its own.
 */
using System;

namespace QuasaNex.Forms.NomenclatureForms
{
	public class ParsingColumns
	{
		public string Index { get; set; }

		public string NomencHeader { get; set; }

		public string Department { get; set; }
		public string Type { get; set; }
		public string Time { get; set; }
		public string Point { get; set; }

		public string TimeForm { get; set; }

		public string TypeForm { get; set; }
	}
}
