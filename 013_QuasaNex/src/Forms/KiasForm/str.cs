/*
 * Provides static string helpers that follow VB conventions, with 1-based positions, 0 meaning
 * "not found" and null inputs mostly read as empty strings. mid and instr are the core that
 * deHTML, trim_all and lite_from_date build on. html_to_text extracts error and warning text from
 * a KIAS HTML reply. lite_from_date turns an ISO-like date-time string into dd.MM.yyyy text, with
 * an optional time.
 */
using QuasaNex.Core;
using System;
using System.Text;

namespace QuasaNex.Forms.KiasForm
{
    public static class str
    {
        /// <summary>
        /// Returns true when any later argument equals the first one, so in_("a","b","a") gives
        /// true and in_("a") gives false. It needs at least one argument.
        /// </summary>
        public static bool in_(params string[] pars)
        {
            bool result = false;
            bool first = true;
            string first_s = pars[0];
            foreach (string par in pars)
            {
                if (!first && first_s == par)
                {
                    result = true;
                    break;
                }
                first = false;
            }
            return result;
        }

        /// <summary>
        /// Null returns an empty string. A non-string object makes the cast throw, and that is
        /// caught and turned into an empty string as well.
        /// </summary>
        public static string valid_string(object st)
        {
            if (st == null)
            {
                return "";
            }
            else
            {
                try
                {
                    return (string)st;
                }
                catch
                {
                    return "";
                }
            }
        }

        public static string html_to_text(string st)
        {
            return deHTML(deHTML(st, "Ошибка"), "Предупреждение");
        }

        /// <summary>
        /// Works only on text starting with "&lt;!DOCTYPE html&gt;" that contains
        /// "&lt;b&gt;mark&lt;/b&gt;"; other input comes back unchanged. Each marker's text up to
        /// the next "&lt;/p&gt;&lt;ul&gt;" becomes a line "mark: text" ending in chr(10)+chr(13).
        /// For example, "...&lt;b&gt;Ошибка&lt;/b&gt; x&lt;/p&gt;&lt;ul&gt;" yields "Ошибка:  x"
        /// plus the line end. If any marker lacks a following "&lt;/p&gt;&lt;ul&gt;", the whole
        /// result is empty.
        /// </summary>
        private static string deHTML(string st, string mark)
        {
            string s, l_fin, l_s1, res;
            res = "";
            s = st;
            l_fin = chr(10) + chr(13);
            l_s1 = "<b>" + mark + "</b>";

            string l_erl = "</p><ul>";
            if (mid(s, 1, 15) != "<!DOCTYPE html>")
            {
                return st;
            }
            if (instr(s, l_s1) == 0)
            {
                return st;
            }

            while (instr(s, l_s1) > 0)
            {
                // Cuts s to just after the marker, so the loop moves forward and ends once no
                // marker remains.
                s = mid(s, instr(s, l_s1) + len(l_s1), len(s));

                if (instr(s, l_erl) == 0)
                {
                    return "";
                }

                res = res + mark + ": " + mid(s, 1, (instr(s, l_erl)) - 1) + l_fin;

                s = mid(s, instr(s, l_erl) + len(l_erl), len(s));
            }

            return res;
        }

        /// <summary>
        /// Both null and 0 give an empty string.
        /// </summary>
        public static string not_zero(int? value)
        {
            if (value == null)
            {
                return "";
            }
            if (value != 0)
            {
                return value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Only values greater than 1 are printed; null, 1, 0 and negatives all give an empty
        /// string.
        /// </summary>
        public static string not_one(int? value)
        {
            if (value == null)
            {
                return "";
            }
            if (value > 1)
            {
                return value.ToString();
            }
            return "";
        }

        public static int len(string s)
        {
            return s == null ? 0 : s.Length;
        }

        /// <summary>
        /// Empty or whitespace-only ProgramFiles means nothing is started. If launching the browser
        /// executable throws, the URL itself is handed to Process.Start.
        /// </summary>
        public static void open_ie(string url)
        {
            string path = Environment.GetEnvironmentVariable("ProgramFiles");
            if (clean(path) == "")
            {
                return;
            }
            else
            {
                try
                {
                    System.Diagnostics.Process.Start(
                        B2Utils.slash(path) + @"Internet Explorer\iexplore.exe ",
                        url);
                }
                catch
                {
                    System.Diagnostics.Process.Start(url);
                }
            }
        }

        public static string clean(string dirty)
        {
            if (string.IsNullOrWhiteSpace(dirty))
            {
                return "";
            }
            return dirty;
        }

        public static string lcase(string s)
        {
            return s == null ? "" : s.ToLower();
        }

        public static string ucase(string s)
        {
            return s.ToUpper();
        }

        public static string trim(string s)
        {
            return s == null ? "" : s.Trim();
        }

        /// <summary>
        /// Removes every LF and CR, not just those at the ends, then trims. Unlike trim, a null
        /// input stays null.
        /// </summary>
        public static string trim_all(string s)
        {
            if (s == null)
            {
                return s;
            }
            return trim(replace(replace(s, chr(10), ""), chr(13), ""));
        }

        public static string rtrim(string s)
        {
            return s == null ? "" : s.TrimEnd();
        }

        public static string ltrim(string s)
        {
            return s == null ? "" : s.TrimStart();
        }

        /// <summary>
        /// start is 1-based, and a length past the end is clamped. So mid("abcdef",3,2) gives "cd"
        /// and mid("abcdef",5,10) gives "ef".
        /// </summary>
        public static string mid(string s, int start, int len)
        {
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            if (len + start - 1 > s.Length)
            {
                return s.Substring(start - 1);
            }
            return s.Substring(start - 1, len);
        }

        /// <summary>
        /// When s is shorter than k, the whole string comes back.
        /// </summary>
        public static string left(string s, int k)
        {
            if (str.len(s) < k)
            {
                return s.Substring(0, str.len(s));
            }
            return s.Substring(0, k);
        }

        public static string right(string s, int k)
        {
            if (s == null)
            {
                return "";
            }
            // When k exceeds the length, the whole string comes back.
            if (s.Length - k < 0)
            {
                return s;
            }
            return s.Substring(s.Length - k);
        }

        public static string replace(string s, string old_value, string new_value)
        {
            // An empty old_value yields an empty string; string.Replace would throw on it.
            if (old_value == "")
            {
                return "";
            }
            return s.Replace(old_value, new_value);
        }

        /// <summary>
        /// Decodes a single byte with code page 1251; this file uses it for 10 and 13 as line
        /// breaks.
        /// </summary>
        public static string chr(byte code)
        {
            byte[] bytes = new[] { code };
            return Encoding.GetEncoding(1251).GetString(bytes);
        }

        public static string in2(string data)
        {
            // Pads a single character with a leading zero, so "5" becomes "05".
            if (len(data) == 1)
            {
                return "0" + data;
            }
            return data;
        }

        public static string in4(string data)
        {
            // A two-character value gains a "20" prefix; other lengths pass through unchanged.
            if (len(data) == 2)
            {
                return "20" + data;
            }
            return data;
        }

        public static string add0(string s)
        {
            // Pads only a single character that parses as a number.
            return str.len(s) == 1 && str.isnumeric(s) ? "0" + s : s;
        }

        public static bool isnumeric(string s)
        {
            double d;
            return double.TryParse(s, out d);
        }

        public static bool isdate(string s)
        {
            DateTime d;
            return DateTime.TryParse(s, out d);
        }

        public static int instr(string s, string t)
        {
            // Converts IndexOf's 0-based result to 1-based, so "not found" (-1) becomes 0.
            return s == null ? 0 : s.IndexOf(t) + 1;
        }

        public static int instr(int start, string s, string t)
        {
            // start is 1-based, matching mid.
            return s == null ? 0 : s.IndexOf(t, start - 1) + 1;
        }
        public static int instrrev(string s, string t, int start = -1)
        {
            if (start == -1)
            {
                // если start не указан
                return s == null ? 0 : s.LastIndexOf(t) + 1;
            }
            else
            {
                // A given start is 1-based and converted for LastIndexOf.
                return s == null ? 0 : s.LastIndexOf(t, start - 1) + 1;
            }
        }

        public static string norm(string s)
        {
            return s == null ? "" : s;
        }

        public static string lite_from_date(string lite_date, bool plus_time = false, bool add_to_time = false)
        {
            if (str.trim(lite_date) == "")
            {
                return "";
            }
            // Keeps the first 19 characters (a date, "T" and a time) and turns "T" into a space so
            // DateTime can parse it.
            string date = replace(mid(lite_date, 1, 19), "T", " ");
            if (!isdate(date))
            {
                return "";
            }
            DateTime date1;
            try
            {
                date1 = DateTime.Parse(date);
            }
            catch
            {
                return "";
            }
            if (add_to_time)
            {
                // add_to_time shifts the parsed time forward by three hours before formatting.
                date1 = date1.AddHours(3);
            }
            // Formats as dd.MM.yyyy through in2 and in4, with HH:mm:ss appended when plus_time is
            // set.
            string res = in2(date1.Day.ToString()) + "." + in2(date1.Month.ToString()) + "." +
                         in4(date1.Year.ToString());
            if (plus_time)
            {
                res = res + " " + in2(date1.Hour.ToString()) + ":" + in2(date1.Minute.ToString()) + ":" +
                      in2(date1.Second.ToString());
            }
            return res;
        }
    }
}
