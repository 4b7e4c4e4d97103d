/*
 * Base for the tag-driven parsers: parse loads the whole stream into an XmlDocument and walks it
 * depth first from the root, running the subclass's handler for each lower-cased element name
 * before its child elements. The handler table comes from assignPdict once per instance, on first
 * use. The helpers read attributes, guard setters and turn Taxcom text into booleans and dates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Parsers {

    public abstract class parserXml {
        private readonly Stream xmlStream;
        private Dictionary<string, Action<XmlElement>> _pDict;

        protected abstract Dictionary<string, Action<XmlElement>> assignPdict();

        public parserXml(Stream xmlStream) {
            _pDict = null;
            this.xmlStream = xmlStream;
        }

        public void parse() {
            var D = new XmlDocument();
            //Тут начинается радость, по необходимости, пополняй список соответстшвий тегов : методы отработки
            D.Load(System.Xml.XmlReader.Create(xmlStream));
            var E = D.DocumentElement;
            parseElement(E);
        }

        protected virtual void parseElement(XmlElement Master) {
            // The indexer throws KeyNotFoundException for a name with no key, so every tag that
            // can occur needs an entry, possibly null to skip the call.
            pDict[Master.Name.ToLower()]?.Invoke(Master);
            // OfType skips text and comment nodes, so only child elements are visited.
            foreach (XmlElement E in Master.OfType<XmlElement>()) parseElement(E);
        }

        protected Dictionary<string, Action<XmlElement>> pDict => _pDict ?? (_pDict = assignPdict());

        #region Business logic

        protected string A(string Name, XmlElement e) => (e != null && e.HasAttribute(Name)) ? e.GetAttribute(Name) : String.Empty;

        /// <summary>
        /// Null or empty values skip the setter, so absent attributes leave targets untouched.
        /// </summary>
        protected void valueAction(string V, Action<string> A) {
            if (!String.IsNullOrEmpty(V) && A != null)
                A(V);
        }

        protected static DateTime? taxComStringToDate(string strDate) {
            // The first ten characters are the date, parsed in the current culture, and the rest
            // an optional time: yyyy-MM-ddT14:07:09.5 gives hours 14, minutes 07 and 9.5 seconds
            // added as 9500 ms. Under ten characters or a bad date gives null; bad time parts
            // count as zero.
            if (String.IsNullOrEmpty(strDate) || strDate.Trim().Length < 10)
                return null;
            DateTime? ret = null;
            strDate = strDate.Trim();
            var sDate = strDate.Substring(0, 10);
            var stime = strDate.Length > 10 ? strDate.Substring(10, strDate.Length - 10).Trim().TrimStart('T', 't').Trim() : String.Empty;
            var h = stime.Length > 1 ? stime.Substring(0, 2) : "00";
            var m = stime.Length > 4 ? stime.Substring(3, 2) : "00";
            var s = stime.Length > 6 ? stime.Substring(6, stime.Length - 6) : "00";
            var iH = 0; Int32.TryParse(h, out iH);
            var iM = 0; Int32.TryParse(m, out iM);
            var iS = 0d; double.TryParse(s.Replace(',', '.'), System.Globalization.
                    NumberStyles.AllowLeadingWhite |
                    NumberStyles.AllowTrailingWhite |
                    NumberStyles.AllowLeadingSign |
                    NumberStyles.AllowDecimalPoint |
                    NumberStyles.AllowThousands |
                    NumberStyles.AllowExponent,
                    CultureInfo.InvariantCulture, out iS);
            DateTime dtSt;
            if (DateTime.TryParse(sDate, out dtSt)) {
                ret = dtSt.AddHours(iH).AddMinutes(iM).AddMilliseconds(iS * 1000d);
            }
            return ret;
        }

        /// <summary>6.1.1420 Формат yyyy-MM-ddTHH:mm:ss.000</summary>
        protected static DateTime DT(string strDT) {
            // Fixed positions: bad digits make int.Parse throw, lengths from 11 to 18 throw from
            // Substring, and anything after the seconds is ignored.
            var y = int.Parse(strDT.Substring(0, 4));
            var m = int.Parse(strDT.Substring(5, 2));
            var d = int.Parse(strDT.Substring(8, 2));
            var h = 0; var mi = 0; var s = 0;
            if (strDT.Length > 10) {
                h = int.Parse(strDT.Substring(11, 2));
                mi = int.Parse(strDT.Substring(14, 2));
                s = int.Parse(strDT.Substring(17, 2));
            }
            return new DateTime(y, m, d, h, mi, s);
        }

        protected static bool? xmlStrToBoolOrNull(string xmlBoolean) =>  !String.IsNullOrEmpty(xmlBoolean)? xmlStrToBool(xmlBoolean):(bool?)null;

        protected static bool xmlStrToBool(string xmlBoolean) => bool.TrueString.Equals(xmlBoolean, StringComparison.CurrentCultureIgnoreCase) || "1" == xmlBoolean;

        protected static DateTime? xmlStrToDateTime(string xmlDateTime) => taxComStringToDate(xmlDateTime);

        #endregion Business logic
    }
}
