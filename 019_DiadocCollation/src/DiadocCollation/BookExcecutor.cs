/*
 * Collates invoice rows read from spreadsheet sheets against Diadoc invoice records loaded by
 * scheme ID, producing one combined row per sheet row or unmatched archive record. A subclass
 * supplies the sheet data through getExternalData, which the base class calls lazily once before
 * picking the active sheet. getBooks then joins sheet rows to archive records, joins archive
 * records back to keep archive-only ones, and filters and sorts the union. BooksCriteria decides
 * which key fields take part in matching, BookExcelArxiveProps wraps each pair with per-field
 * comparisons, and cmdTryDeleteFromBriefcase rewrites the scheme XML held in the shared args.
 */
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Domain.Items.Diadoc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DiadocCollation
{
    /// <summary>
    /// Shared, mutable arguments: getBooks overwrites dtBegin and dtEnd, and
    /// cmdTryDeleteFromBriefcase overwrites xmlScheme, so the caller's instance sees both changes.
    /// </summary>
    public class BookCollationArgs
    {
        public char splitterDateNo;
        public char splitterInnKpp;
        public string FileName;
        public string SheetName;
        public string[] DocTypes;
        public DateTime dtBegin;
        public DateTime dtEnd;
        public int OrgID;
        public string OrgINN;
        public string OrgKPP;
        public string xmlScheme;
        public long schemeID;
    }
    /// <summary>
    /// Used as a dictionary key without Equals or GetHashCode overrides, so keys compare by
    /// reference and lookups by sheet name go through SelectedPair instead.
    /// </summary>
    public class BookDescriptor
    {
        public string Name {get;set;}
        public ExcelExchange.BookType BookType { get; set; }

        public BookDescriptor(string Name,ExcelExchange.BookType bType) {
            this.Name = Name;
            this.BookType = bType;
        }
    }

    public abstract class BookExcecutor
    {
        private int _xlCnt;
        private int _arxCnt;
        private int _collated;
        /// <summary>
        /// Null until the first xlData read, then cached for the lifetime of the instance.
        /// </summary>
        private Dictionary<BookDescriptor, IList<BookProperties>> _xternalData;
        protected IList<DiadocInvoiceProps> _arxD;
        private string _sheetName;
        /// <summary>
        /// Parsed form of args.xmlScheme; set back to null after a deletion so the next read parses
        /// the rewritten scheme.
        /// </summary>
        private XDocument _shemeDoc;
        protected readonly BookCollationArgs args;
        protected abstract Dictionary<BookDescriptor, IList<BookProperties>> getExternalData();
        public BookExcecutor(BookCollationArgs args) {
            _shemeDoc = null;
            this.args = args;
        }
        public int xlCount {
            get { return _xlCnt; }
            set { _xlCnt = value; }
        }
        public int arxCount {
            get { return _arxCnt; }
            set { _arxCnt = value; }
        }
        public int Collated {
            get { return _collated; }
            set { _collated = value; }
        }
        /// <summary>
        /// On first read, fetches the sheets and makes the first key's name the active sheet. Any
        /// exception, including a null result failing in Any(), leaves an empty dictionary cached
        /// and _sheetName unset, so the fetch is not retried.
        /// </summary>
        protected Dictionary<BookDescriptor,IList<BookProperties>> xlData {
            get {
                if (this._xternalData == null)
                {
                    try
                    {
                        this._xternalData = getExternalData();
                    this._sheetName = _xternalData.Any() ? _xternalData.First().Key.Name : string.Empty;
                    }
                    catch {
                        this._xternalData = new Dictionary<BookDescriptor, IList<BookProperties>>();
                    }
                }
                return this._xternalData;
            }
        }
        protected IList<DiadocInvoiceProps> arxData {
            get {
                if (this._arxD == null) {
                    this._arxD = getDiadocData();
                }
                return this._arxD;
            }
        }
        public string activeSheetName {
            get {
                return _sheetName;
            }
            set {
                _sheetName = value;
            }
        }
        /// <summary>
        /// Yields a default pair with null key and value when no sheet has the active name;
        /// xlDataBySheetNameOrDefault tests for exactly that.
        /// </summary>
        public KeyValuePair<BookDescriptor,IList<BookProperties>> SelectedPair {
            get {
                return xlData.FirstOrDefault(fd => fd.Key.Name == this.activeSheetName);
            }
        }

        /// <summary>
        /// Each method returns its argument when its flag is set, or else a constant, so a disabled
        /// field is equal on both join sides and drops out of matching. With byNo off, numbers "12"
        /// and "12a" both become "true" and still match. With byDate on, dates must be equal to the
        /// tick.
        /// </summary>
        public struct BooksCriteria
        {
            const string T = "true";

            public bool byKPP;
            public bool byINN;
            public bool byDate;
            public bool byNo;
            public bool noMatchOnly;
            /// <summary>
            /// When non-empty, getBooks keeps only rows whose sheet INN, or archive INN if the
            /// sheet INN is empty, equals this value.
            /// </summary>
            public string InnOnly;

            public string KPP(string kpp)
            {
                return byKPP ? kpp : T;
            }
            public string INN(string inn)
            {
                return byINN ? inn : T;
            }
            public string No(string no)
            {
                return byNo ? no : T;
            }
            public DateTime? DT(DateTime? dt)
            {
                return this.byDate ? dt : (DateTime?)null;
            }
        }

        public List<BookExcelArxiveProps> getBooks(BooksCriteria c)
        {
            // With no sheets at all, the counters and args are left untouched.
            if (!xlData.Any())
            {
                return new List<BookExcelArxiveProps>();
            }
            List<BookProperties> f = this.xlDataBySheetNameOrDefault().ToList();
            this.xlCount = f.Count();
            // Writes the sheet rows' date range into the shared args before the archive records
            // are read.
            this.correctArgs(f);
            this.arxCount = this.arxData.Count;

            // Left outer join: a sheet row appears once per matching archive record, or once
            // paired with null when nothing matches, so two archive records sharing a key give
            // that row twice.
            var r_ =
from x in f
join d in arxData on
new { DocNo = c.No(x.DocNo), D = c.DT(x.DocDate), Inn = c.INN(x.Inn), Kpp = c.KPP(x.Kpp) }
equals
new { DocNo = c.No(d.DocumentNumber), D = c.DT(d.DocumentDate), Inn = c.INN(d.Inn), Kpp = c.KPP(d.Kpp) }
into xxdd
from xd in xxdd.DefaultIfEmpty()
select new { x, xd };

            var r = r_.Select(a => new BookExcelArxiveProps(a.x, a.xd));

            // Reverse join; the xlEmpty filter below keeps only archive records without a sheet
            // match, so matched pairs are not produced a second time.
            var r1_ =
from d in arxData
join x in f on
new { DocNo = c.No(d.DocumentNumber), D = c.DT(d.DocumentDate), Inn = c.INN(d.Inn), Kpp = c.KPP(d.Kpp) }
equals
new { DocNo = c.No(x.DocNo), D = c.DT(x.DocDate), Inn = c.INN(x.Inn), Kpp = c.KPP(x.Kpp) }
into xxdd
from xd in xxdd.DefaultIfEmpty()
select new { d, xd };
            var r1 = r1_.Select(a => new BookExcelArxiveProps(a.xd, a.d)).Where(w => w.xlEmpty);

            // BookExcelArxiveProps keeps reference equality and each row is a new instance, so
            // Union keeps every row from both sequences.
            var result = r.Union(r1);

            // Sorting uses archive fields when the archive INN is present and sheet fields
            // otherwise, so archive-only rows fall in among matched ones.
            var finalRes =
                result
                .Where(w => string.IsNullOrEmpty(c.InnOnly) || c.InnOnly == (string.IsNullOrEmpty(w.Inn) ? w.arxInn : w.Inn))
                .Where(w => !c.noMatchOnly || c.noMatchOnly && w.noMatch)
                .OrderBy(x => (string.IsNullOrEmpty(x.arxInn)) ? x.Inn : x.arxInn)
                .ThenBy(x => (string.IsNullOrEmpty(x.arxInn)) ? x.DocNo : x.arxDocNo)
                .ThenBy(x => (string.IsNullOrEmpty(x.arxInn)) ? x.DocDate : x.arxDocDate).ToList();

            // Counts rows with both an archive INN and a sheet INN. With noMatchOnly set, every
            // kept row lacks one side, so this is 0.
            _collated = finalRes.Where(w => !string.IsNullOrEmpty(w.Inn) && !string.IsNullOrEmpty(w.arxInn)).Count();

            return finalRes;
        }

        /// <summary>
        /// Min and Max skip null dates and return null only when all are null, which falls back to
        /// Now. Dates on day 3, null and day 1 give begin day 1 and end day 3.
        /// </summary>
        private void correctArgs(List<BookProperties> lst) {
            DateTime dtB = lst != null && lst.Any() ? lst.Min(m => m.DocDate) ?? DateTime.Now : DateTime.Now;
            DateTime dtE = lst != null && lst.Any() ? lst.Max(m => m.DocDate) ?? DateTime.Now : DateTime.Now;

            this.args.dtBegin = dtB;
            this.args.dtEnd = dtE;
        }

        private List<DiadocInvoiceProps> getDiadocData() {
            return DocFlowFactory.GetDocsBySchemeID(this.args.schemeID);
        }

        /// <summary>
        /// XDocument.Load throws when xmlScheme is null or not well-formed XML.
        /// </summary>
        XDocument ShemeDoc { get {
                if (_shemeDoc == null) {
                    _shemeDoc = System.Xml.Linq.XDocument.Load(new System.IO.StringReader(this.args.xmlScheme));
                }
                return _shemeDoc;
            } }
        /// <summary>
        /// Reads the cached scheme: root children named File without a namespace, parsed as long,
        /// with unparsable or non-positive values dropped. Any exception yields an empty list.
        /// </summary>
        private IList<long> getDocIds(string xml) {
            List<long> res = new List<long>();
            try
            {
                res.AddRange(ShemeDoc.Root.Elements().Where(w => "File" == w.Name).Select(sl => { 
                    long l; 
                    return long.TryParse(sl.Value, out l)? l: 0; }).Where(w => w > 0));
            }
            catch {
                res = Enumerable.Empty<long>().ToList();
            }
            return res;
        }
        public string[] AllXlSheets{
            get { return this.xlData.Keys.Select(s=>s.Name).ToArray(); }
        }
        /// <summary>
        /// Same range rule as correctArgs; with no dated rows on the active sheet it returns the
        /// current time.
        /// </summary>
        public DateTime DateFrom {
            get
            {
                var a = this.xlDataBySheetNameOrDefault().Where(w => w.DocDate.HasValue).ToList();
                return a.Any() ? a.Min(l => l.DocDate).Value : DateTime.Now; 
            } 
        }
        public DateTime DateTo { get {
                var a = this.xlDataBySheetNameOrDefault().Where(w => w.DocDate.HasValue).ToList();
                return a.Any() ? a.Max(l => l.DocDate).Value : DateTime.Now;
            } }
        /// <summary>
        /// With exactly one sheet, that sheet is used whatever activeSheetName holds; otherwise the
        /// name must match, or an empty list is returned.
        /// </summary>
        private IList<BookProperties> xlDataBySheetNameOrDefault() {
            if (1 == this.xlData.Count) {
                return this.xlData.First().Value;
            }
            var obb = this.SelectedPair;
            if (!obb.Equals(default(KeyValuePair<BookDescriptor, IList<BookProperties>>)))
            {
                return obb.Value;
            }
            return new List<BookProperties>();
        }
        /// <summary>
        /// Rebuilds the scheme from root name, root attributes and each direct child whose trimmed
        /// value differs from the document ID, whatever the child's name. With ID 42 and children
        /// "41", " 42 ", "43", only 41 and 43 are kept. Sheet-only rows have arxDocId -1 and return
        /// false with an empty scheme.
        /// </summary>
        public bool cmdTryDeleteFromBriefcase(BookExcelArxiveProps pp, out string newScheme) {
            newScheme = string.Empty;
            bool res = false;

            if (pp.arxDocId > 0) {
                var newShDoc = new XDocument();
                var scRoot = new XElement(ShemeDoc.Root.Name);
                foreach (var a in ShemeDoc.Root.Attributes()) {
                    scRoot.SetAttributeValue(a.Name, a.Value);
                }
                newShDoc.Add(scRoot);
                string docid = pp.arxDocId.ToString();
                foreach (var elem in ShemeDoc.Root.Elements()) {
                    if (docid != elem.Value.Trim()) {
                        XElement xElem = new XElement(elem.Name);
                        scRoot.Add(xElem);
                        foreach (var atr in elem.Attributes()) {
                            xElem.SetAttributeValue(atr.Name,atr.Value);
                        }
                        xElem.Value = elem.Value;
                    }
                }
                // Decremented whenever the ID is positive, even if no element matched.
                this._arxCnt--;
                this._shemeDoc = null;
                newScheme = newShDoc.ToString().Trim();
                this.args.xmlScheme = newScheme;
                res = true;
            }
            return res;
        }
    }

    /// <summary>
    /// Either side may be null; string getters return empty for a missing side, except arxInn and
    /// arxKpp, which return null.
    /// </summary>
    public class BookExcelArxiveProps
    {
        public struct HashExcelArxive { 
            public BookProperties xlProps;
            public DiadocInvoiceProps arxProps;
            /// <summary>
            /// Compares both references with the == operators of those types.
            /// </summary>
            public bool equalsHashExcelArxive(HashExcelArxive aHash)
            {
                return aHash.xlProps == xlProps && aHash.arxProps == arxProps;
            } 
        }
        private readonly BookProperties xlProps;
        private readonly DiadocInvoiceProps arxProps;
        public readonly HashExcelArxive Hash;
        public BookExcelArxiveProps(BookProperties xlProps, DiadocInvoiceProps arxProps)
        {
            this.xlProps = xlProps;
            this.arxProps = arxProps;
            this.Hash = new HashExcelArxive { xlProps = this.xlProps, arxProps = this.arxProps };
        }

        public bool arxEmpty { get { return null == arxProps; } }
        public bool xlEmpty { get { return null == xlProps; } }

        /// <summary>
        /// Turns null into an empty string and leaves other strings as they are.
        /// </summary>
        string s(String str) {
            return !string.IsNullOrEmpty(str) ? str : string.Empty;
        }

        public string Org { get { return this.xlProps != null ? s(this.xlProps.Org) : string.Empty; } }
        public string Inn { get { return this.xlProps != null ? s(this.xlProps.Inn) : string.Empty; } }
        public string Kpp { get { return this.xlProps != null ? s(this.xlProps.Kpp) : string.Empty; } }
        public string DocNo { get { return this.xlProps != null ? s(this.xlProps.DocNo) : string.Empty; } }
        public DateTime? DocDate { get { return this.xlProps != null ? this.xlProps.DocDate : (DateTime?)null; } }

        public decimal? SumAll { get { return !xlEmpty ? xlProps.SumAll : (decimal?)null; } }
        public decimal? SumTax { get { return !xlEmpty ? xlProps.SumTax : (decimal?)null; } }
        public decimal? arxSumAll { get { return !arxEmpty ? (decimal?)arxProps.SumAll : (decimal?)null; } }
        public decimal? arxSumTax { get { return !arxEmpty ? (decimal?)arxProps.SumTax : (decimal?)null; } }

        public string arxOrg { get { return this.arxProps != null ? s(this.arxProps.Short_Name) : string.Empty; } }
        public string arxDocNo { get { return this.arxProps != null ? s(this.arxProps.DocumentNumber) : string.Empty; } }
        public DateTime? arxDocDate { get { return this.arxProps != null ? this.arxProps.DocumentDate : (DateTime?)null; } }
        public DateTime? arxLoadDate { get { return this.arxProps != null ? (DateTime?)null : (DateTime?)null; } }

        public string arxInn { get { return this.arxProps != null ? this.arxProps.Inn : null; } }
        public string arxKpp { get { return this.arxProps != null ? this.arxProps.Kpp : null; } }
        /// <summary>
        /// -1 marks a missing archive side; cmdTryDeleteFromBriefcase only acts on positive values.
        /// </summary>
        public long arxDocId { get { return this.arxProps != null ? this.arxProps.Id : -1; } }


        /// <summary>
        /// A missing or empty value on either side never counts as a difference; present values are
        /// compared ordinally and case-sensitively.
        /// </summary>
        bool notSameStr(string s1, string s2) {
            return !string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2) && s1 != s2;
        }
        public bool notSameINN { get {
                return notSameStr(arxInn, Inn);
            } }
        public bool notSameKPP { get {
                return notSameStr(arxKpp, Kpp);
            } }
        public bool notSameNo { get {
                return notSameStr(arxDocNo, DocNo);
            } }
        /// <summary>
        /// Compares calendar days only, so 10:00 and 18:00 on the same day are not a difference,
        /// although the byDate join needs exact equality.
        /// </summary>
        public bool notSameDate { get {
                if (arxDocDate.HasValue)
                    if (DocDate.HasValue)
                        return !arxDocDate.Value.Date.Equals(DocDate.Value.Date);
                return false; } }
        public bool notSameSumAll { get {
                return notSameDecimal(this.SumAll, this.arxSumAll);
            } }
        public bool notSameSumTax { get {
                return notSameDecimal(this.SumTax, this.arxSumTax);
            } }
        /// <summary>
        /// True when the row holds only a sheet row or only an archive record.
        /// </summary>
        public bool noMatch { get { return xlProps == null || arxProps == null; } }
        /// <summary>
        /// Math.Round defaults to banker's rounding: 100.005 becomes 100.00, which equals 100.004
        /// rounded, while 100.015 becomes 100.02.
        /// </summary>
        bool notSameDecimal(decimal? d1, decimal? d2)
        {
            if (d1.HasValue && d2.HasValue) {
                return !Math.Round(d1.Value,2).Equals(Math.Round(d2.Value,2));
            }
            return false;
        }
        /// <summary>
        /// Prefers the sheet value over the archive value and, unlike Inn, can return null when the
        /// chosen side's field is null.
        /// </summary>
        public string Inn2Cmp{
            get { return xlProps == null? (arxProps == null ? string.Empty : arxProps.Inn) : xlProps.Inn; }
        }
        public string DocNo2Cmp {
            get { return xlProps == null ? (arxProps == null ? string.Empty : arxProps.DocumentNumber) : xlProps.DocNo; }
        }
        public DateTime? DocDate2Cmp
        {
            get { return xlProps == null ? (arxProps == null ? (DateTime?)null : (arxProps.DocumentDate.HasValue ? (DateTime?)arxProps.DocumentDate.Value : (DateTime?)null)): (xlProps.DocDate.HasValue ? (DateTime?)xlProps.DocDate.Value : (DateTime?)null); }
        }
    }

}
