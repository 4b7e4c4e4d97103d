using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuasaNex.Core.Helpers
{
	/// <summary>
	/// Recognition of document requisites in the extracted text of a file (the upload forms fill
	/// type, number and counterparty from it), like DateTimeHelper does for dates.
	/// </summary>
	public static class TextMatchHelper
	{
		/// <summary>
		/// The type whose name or alias (aliases separated by ';' or ',') stands earliest in the text,
		/// case-insensitive and as a whole word; null when none is found. Numeric aliases (the type codes
		/// "1", "31", ...) are no words of a text and are skipped; of two at one place the longer wins
		/// ("Акт сверки" over "Акт").
		/// </summary>
		public static int? GetDocTypeId(string text, List<(int Id, string Name, string Alias)> types)
		{
			if (string.IsNullOrEmpty(text)) return null;
			int? id = null; var best = int.MaxValue; var length = 0;
			foreach (var t in types)
				foreach (var word in new[] { t.Name }.Concat((t.Alias ?? "").Split(';', ',')).Select(s => s?.Trim()).Where(s => !string.IsNullOrEmpty(s) && !s.All(char.IsDigit)))
				{
					var m = Regex.Match(text, @"(?<!\w)" + Regex.Escape(word) + @"(?!\w)", RegexOptions.IgnoreCase);
					if (m.Success && (m.Index < best || m.Index == best && m.Length > length)) { best = m.Index; length = m.Length; id = t.Id; }
				}
			return id;
		}

		/// <summary>The number after the first "№" (or "N"/"No" before digits) in the text; null when there is none.</summary>
		public static string GetDocNumber(string text)
		{
			if (string.IsNullOrEmpty(text)) return null;
			var m = Regex.Match(text, @"(?:№|\bNo?\.?(?=\s*\d))\s*([\w\-/\.]*\d[\w\-/]*)");
			return m.Success ? m.Groups[1].Value.TrimEnd('.') : null;
		}

		/// <summary>
		/// The INN (10 or 12 digits after "ИНН") with the KPP (9 digits after "/" or "КПП" next to it) of each
		/// party, in the order they stand in the text, each pair once.
		/// </summary>
		public static List<(string INN, string KPP)> GetInnKppList(string text)
		{
			var result = new List<(string INN, string KPP)>();
			if (string.IsNullOrEmpty(text)) return result;
			foreach (Match m in Regex.Matches(text, @"ИНН(?:\s*/\s*КПП)?\D{0,10}?(\d{12}|\d{10})(?!\d)(?:\s*/\s*(\d{9})(?!\d)|\D{0,20}?КПП\D{0,10}?(\d{9})(?!\d))?", RegexOptions.IgnoreCase))
			{
				var kpp = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : null;
				var pair = (m.Groups[1].Value, kpp);
				if (!result.Contains(pair)) result.Add(pair);
			}
			return result;
		}
	}
}
