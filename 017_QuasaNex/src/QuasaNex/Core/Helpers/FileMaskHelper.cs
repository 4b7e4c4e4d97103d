/*
 * Turns a wildcard file mask into an anchored, case-insensitive Regex: * becomes .*, ? becomes any
 * one character, and other characters are escaped, so "*.xml" gives ^(.*\.xml)$, which matches
 * Report.XML but not a.xml.bak.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace QuasaNex.Core.Helpers
{
	public class FileMaskHelper
	{
		/// <summary>
		/// Получить expression для фильтра имен файла. Возможно использование масок.
		/// </summary>
		public static Regex FileMasksToRegex(string fileMask)
		{
			var maskExpression = new StringBuilder();
			maskExpression.Append('^');
			maskExpression.Append('(');
			foreach (char c in fileMask)
				switch (c)
				{
					case '*':
						maskExpression.Append(".*");
						break;
					case '?':
						maskExpression.Append(".");
						break;
					default:
						maskExpression.Append(Regex.Escape(c.ToString()));
						break;
				}
			maskExpression.Append(')');
			maskExpression.Append('$');

			return new Regex(maskExpression.ToString(), RegexOptions.IgnoreCase);
		}

	}
}
