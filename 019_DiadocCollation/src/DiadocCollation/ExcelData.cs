/*
 * Holds collation arguments and exposes the sheet's rows as an array, built on first read of
 * orgDocs and reused afterwards.
 */
using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation
{
    public partial class ExcelData
    {
        private CollationArgs args;

        public ExcelData(CollationArgs args)
        {
            this.args = args;
        }
        private OrgDocGuid[] _orgDocs;
        public OrgDocGuid[] orgDocs {
            get {
                // If the sheet data comes back null, the cache stays null, so each later read
                // queries the sheet again.
                if (_orgDocs == null)
                {
                    _orgDocs = LST?.ToArray();
                }
                return _orgDocs;
            }
        }

        private static OrgDocGuid odg(string o, string d, string u, string s = "") => new OrgDocGuid() { Org = o, Doc = d, URL = u, Status = s };
        /// <summary>
        /// Calls getXlSheetData on every read, so only the orgDocs cache avoids repeat queries.
        /// </summary>
        private IList<OrgDocGuid> LST => args.getXlSheetData();
    }
}
