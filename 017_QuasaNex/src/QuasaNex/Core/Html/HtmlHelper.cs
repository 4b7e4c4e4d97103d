/*
 * Builds one HTML page as text in a single StringBuilder. Begin writes the doctype and a head with
 * a UTF-8 charset, the title and an 11pt body font, then opens the body. The Append methods add
 * headings and bold lines, End closes body and html, and ToString returns everything written so
 * far. Nothing enforces the order Begin, appends, End.
 */
using System.Text;

namespace QuasaNex.Core.Html
{
    public class HtmlHelper
    {
        /// <summary>
        /// This is the only state, and every method appends to it. It starts with capacity 100 and
        /// grows as needed; it is never cleared, so one instance yields one page.
        /// </summary>
        StringBuilder _sb = new StringBuilder(100);

        public HtmlHelper() { }
        public void Begin(string title)
        {
            _sb.AppendLine("<!DOCTYPE html>");
            _sb.AppendLine("<html>");
            _sb.AppendLine("<head>");
            _sb.AppendLine("<meta charset = \"utf-8\">");
            _sb.AppendLine("<title> " + title + "</title >");
            _sb.AppendLine("<style>");
            _sb.AppendLine(" body {font-size: 11pt;}");
            _sb.AppendLine("</style>");
            _sb.AppendLine("</head>");
            _sb.AppendLine("<body>");
        }

        public void End()
        {
            _sb.AppendLine("</body>");
            _sb.AppendLine("</html>");
        }

        public void AppendHeader(int size, string val)
        {
            // size goes into the tag name as given, so (2, "Итог") produces <h2>Итог</h2>.
            _sb.AppendLine($"<h{size}>{val}</h{size}>");
        }

        public void AppendKeyValue(string key, string val)
        {
            // A null val is written as empty text, so ("ИНН", null) gives <b>ИНН: </b><br>.
            _sb.Append("<b>" + key + ": </b>").Append(val ?? "").AppendLine("<br>");
        }
        public void AppendKeyValueTab(string key, string val)
        {
            // This is the same line as AppendKeyValue, but the leading &emsp; entity indents it by
            // one em.
            _sb.Append("&emsp;<b>" + key + ": </b>").Append(val ?? "").AppendLine("<br>");
        }

        public void AppendSubTitle(string val)
        {
            _sb.AppendLine("<b>" + val + ":</b><br>");
        }
        public void AppendSimpleLine(string val)
        {
            _sb.AppendLine("<b>" + val + "</b><br>");

        }

        public override string ToString()
        {
            return _sb.ToString();
        }

    }
}
