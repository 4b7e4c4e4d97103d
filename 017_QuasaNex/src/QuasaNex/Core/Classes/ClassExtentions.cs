/*
 * Static extension helpers that read a stream into an array, strip legal-form prefixes from
 * organization names, collect nested WinForms controls and tree nodes, check text for Base64 after
 * cleaning it, and do calendar-quarter arithmetic.
 */
using QuasaNex.Core.Crypto.Sign;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace QuasaNex.Core.Classes
{
    public static class ClassExtentions
    {
        public static byte[] ToByteArray(this Stream stream, long length)
        {
            // Array length is the requested length capped at int.MaxValue, filled by a single Read
            // from the stream's current position.
            var bytes = new byte[length > int.MaxValue ? int.MaxValue : length];
            stream.Read (bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Сокращение формы организаций до необходимой
        /// </summary>
        public static string TrimOrgPrefix(this string line)
        {
            if (string.IsNullOrEmpty (line))
            {
                return string.Empty;
            }

            var prefix = new[] { "ООО", "АО", "ЗАО", "ИП", "ОАО", "АОО", "ПАО", "ОБЩЕСТВО С ОГРАНИЧЕННОЙ ОТВЕТСТВЕННОСТЬЮ", "ПФ" };
            var ret = line.TrimStart('"').Replace("\"ПФ", "ПФ");
            foreach (var item in prefix)
            {
                var patt = string.Format ("(\\A{0}[\\s])|([\\s]{0}[\\s])", item);
                // Each prefix is matched case-insensitively as a whole word at the start or
                // between whitespace, then removed by case-sensitive Replace on the original line,
                // so a later match overwrites an earlier result. Example: ООО «Ромашка» loses ООО,
                // trims to «Ромашка», then drops guillemets to Ромашка.
                var isMatch = Regex.IsMatch (line, patt, RegexOptions.IgnoreCase);
                if (isMatch)
                {
                    ret = line.Replace (item, "").Trim().Replace ('"'.ToString(), "").Replace ('«'.ToString(), "").Replace ('»'.ToString(), "");
                }
            }

            return ret;
        }

        public static List<T> GetAllControls<T>(this System.Windows.Forms.Control container) where T : System.Windows.Forms.Control
        {
            List<T> list = new List<T>();

            if (container.Controls.Count > 0)
            {
                // Direct children of type T are added before any deeper matches, then each child
                // is searched recursively in collection order.
                list.AddRange (container.Controls.OfType<T>());

                foreach (System.Windows.Forms.Control item in container.Controls)
                {
                    list.AddRange (GetAllControls<T> (item));
                }
            }

            return list;
        }

        public static IEnumerable<System.Windows.Forms.TreeNode> Descendants(this System.Windows.Forms.TreeNodeCollection c)
        {
            foreach (System.Windows.Forms.TreeNode node in c.OfType<System.Windows.Forms.TreeNode>())
            {
                yield return node;

                foreach (var child in Descendants (node.Nodes))
                {
                    yield return child;
                }
            }
        }

        public static (bool, string) IsBase64String(this string proto)
        {
            proto = proto.Trim();
            // Strips armor lines such as -----BEGIN CMS----- and all whitespace; the cleaned text
            // is returned with the verdict so callers decode exactly what was tested.
            proto = Regex.Replace (proto, @"-{1,}[a-zA-Z0-9\s]*-{1,}", string.Empty);
            proto = proto.Replace ("\n", string.Empty).Replace (" ", string.Empty).Replace ("\t", string.Empty).Replace ("\r", string.Empty);
            // Valid means length divisible by four and only Base64 alphabet characters followed by
            // at most three '=' signs.
            return (proto.Length % 4 == 0 && Regex.IsMatch (proto, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None), proto);
        }
        public static DateTime GetFirstDateOfCurrentQuarter(this DateTime dateTime)
        {
            DateTime date = dateTime;
            var fpd = (date.Month - 1) / 3 + 1;
            // Example: May gives quarter (5-1)/3+1 = 2 and month (2-1)*3+1 = 4, so April 1; the
            // time of day is dropped.
            return new DateTime (date.Year, (fpd - 1) * 3 + 1, 1);
        }

        public static DateTime GetLastDateOfCurrentQuarter(this DateTime dateTime)
        {
            DateTime firstDateOfCurrentQuarter = GetFirstDateOfCurrentQuarter (dateTime);
            // For May: April 1 plus three months is July 1, minus one day gives June 30.
            return firstDateOfCurrentQuarter.AddMonths (3).AddDays (-1);
        }

        /// <summary>
        /// определяет квартал для даты
        /// </summary>
        public static int GetQuarter(this DateTime date)
        {
            return ((date.Month - 1) / 3) + 1;
        }
    }
}
