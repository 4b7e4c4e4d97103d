/*
 * Pulls dates out of free Russian text and splits date ranges. GetLongDate finds written dates
 * using Russian month stems, and GetShortDate finds numeric dates; each returns the date with its
 * character index in the input. GetIntervalList cuts a range into day-aligned chunks, and
 * TryParseDateAnyway tries a fixed set of numeric formats.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuasaNex.Core.Helpers
{
	public class DateTimeHelper
	{
		//----------------парсинг строки с датами-------------------

        public static List<(DateTime DateTime, int Position)> GetLongDate(string income)
        {
            // The stems are in calendar order, so IndexOf + 1 gives the month number.
            var mons = new List<string>()
            {
                "январ", "феврал", "март", "апрел", "ма", "июн", "июл", "август", "сентябр", "октябр", "ноябр", "декабр"
            };
            var ret = new List<(DateTime, int)>();
            // A day that does not exist in the month throws in the DateTime constructor, which
            // ends the scan and returns the dates found so far.
            try
            {
                foreach (var mon in mons)
                {
                    // Matches a one- or two-digit day framed by whitespace, guillemets or quotes,
                    // then the month stem plus one or two letters, then a four-digit year and
                    // whitespace, as in «5» января 2024; Regex.Match takes only the first such
                    // date per month.
                    string regex = "[\\s|«|\"]\\d{1,2}[»|\"|\\s]\\s?" + mon + ".{1,2}\\s\\d{4}\\s";
                    Match match = Regex.Match(income, regex, RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        int day = int.Parse(Regex.Match(match.Groups[0].Value, "\\d{1,2}").Value);
                        int year = int.Parse(Regex.Match(match.Groups[0].Value, "\\d{4}").Value);
                        ret.Add((new DateTime(year, mons.IndexOf(mon) + 1, day), match.Index));
                    }
                }
            }
            catch (Exception)
            {
            }

            return ret;

        }

        public static List<(DateTime DateTime, int Position)> GetShortDate(string income)
        {
            var ret = new List<(DateTime, int)>();
            try
            {
                string pattern =
                    @"(?<date>(?:\d{1,2}[./-]\d{1,2}[./-]\d{2,4}|\d{4}[./-]\d{1,2}[./-]\d{1,2}))";

                var matches = Regex.Matches(income, pattern, RegexOptions.Compiled);
                foreach (Match match in matches)
                {
                    // TryParse uses the current culture, so what 01.02.2024 means depends on
                    // machine settings; matches that do not parse are skipped.
                    if (DateTime.TryParse(match.Groups["date"].Value, out DateTime parsedDate))
                    {
                        ret.Add((parsedDate, match.Index));
                    }
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }


        public static List<(DateTime, DateTime)> GetIntervalList(int addDays, DateTime dtFrom, DateTime dtTo)
        {
            var result = new List<(DateTime, DateTime)>();
            var to = dtTo;
            // Each step covers addDays + 1 days. For addDays 2 and 1 to 7 January, the pairs are
            // 1–3, 4–6 and 7–7, with the last one clipped to dtTo; each end is moved to 23:59:59
            // of its day when the inputs are at midnight.
            for (DateTime from = dtFrom; from <= to; from = from.AddDays(addDays + 1))
            {
                DateTime intervalTo = from.AddDays(addDays);
                if (to < intervalTo)
                    intervalTo = to;
                result.Add((from, intervalTo.AddHours(23).AddMinutes(59).AddSeconds(59)));
            }
            return result;
        }

        public static bool TryParseDateAnyway(string dateString, out DateTime date)
        {
            if (string.IsNullOrWhiteSpace(dateString))
            {
                date = DateTime.MinValue;
                return false;
            }

            string[] formats =
            {
                "dd/MM/yyyy", "MM/dd/yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "dd.MM.yyyy",
                "d/M/yyyy", "d/MM/yyyy", "dd/M/yyyy", "yyyyMMdd", "MMddyyyy"
            };

            return DateTime.TryParseExact(dateString, formats, CultureInfo.InvariantCulture,
                DateTimeStyles.NoCurrentDateDefault, out date);
        }
    }
}
