/*
 * Turns a PDF request for documents into a scheme listing the matching docflow documents.
 * FnsRequest extracts the text and takes the header and every block from "1." to the next
 * semicolon. Each block is parsed by RequestItem into a request number, title, number, date, INN
 * and KPP. Each valid item is resolved through the counterparty and docflow factories to a docflow
 * id, or its text is recorded as not found. ExcecRequest drives this in order: prepare reads the
 * PDF, and createScheme builds a SchemeOne for the caller's callback. Then create, or
 * updateXmlScheme for an existing scheme, writes the found documents into the scheme XML and saves
 * it.
 */
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuasaNex.Forms.SchemeForms.FnsRequest
{
    /// <summary>
    /// Call prepare before createScheme, because the scheme name and note come from the parsed
    /// header. Call createScheme before create, because create writes into the SchemeOne built
    /// there.
    /// </summary>
    public class ExcecRequest
    {
        private string pdfName;
        private SchemeOne schemeOne;
        private readonly FnsRequest rq;

        //===================================================
        public ExcecRequest(string pdfName)
        {
            this.pdfName = pdfName;
            schemeOne = null;
            // The FnsRequest is created once here and reused for every call on this instance.
            rq = new FnsRequest();
        }
        //===================================================
        public IList<(string rqNo, long docFlowId)> foundDocIds
        {
            get
            {
                if (rq == null)
                {
                    var res = Enumerable.Empty<(string rqHead, long rqId)>().ToList();
                    return res;
                }
                // Returns the distinct pairs from FnsRequest, so a repeated (request number,
                // docflow id) pair appears only once.
                return rq.foundDocIds;
            }
        }
        //===================================================
        public IList<string> notFoundDocs => rq?.notFoundDocs ?? Enumerable.Empty<string>().ToList();
        //===================================================
        public int allRequestsCount => rq?.allRequestsCount ?? 0;
        //===================================================
        public string briefCaseName
        {
            get => schemeOne?.Name ?? string.Empty;
        }
        //===================================================
        public void prepare() => rq.ReadRequest(pdfName);
        //===================================================
        public bool createScheme(int masterId, Func<SchemeOne, bool> assignScheme)
        {
            string note = rq.Header;
            // The name is the first three space-separated words of the header. An empty header
            // gives an empty name and falls back to the default below.
            string name = String.Join(" ", note.Split(new char[] { ' ' }).Take(3));

            if (String.IsNullOrEmpty(note))
                note = "Портфель требований о представлении документов";
            if (String.IsNullOrEmpty(name))
                name = "Новый портфель требований";

            schemeOne = new SchemeOne
            {
                Note = note,
                Name = name,
                SetSchemeDate = DateTime.Now,
                MasterId = masterId
            };
            // The callback decides whether the new scheme is accepted, and its result is returned
            // unchanged.
            return assignScheme(schemeOne);
        }
        //===================================================
        public int create()
        {
            // XmlScheme is filled from the found documents before the scheme is saved.
            updateSchemeOneXmlScheme();
            var res = new SchemeFactory().SetScheme(schemeOne);
            return res;
        }
        //===================================================
        private void updateSchemeOneXmlScheme()
        {
            // Brief data is fetched in one call for all found docflow ids.
            var docIds = foundDocIds.Select(s => s.docFlowId).ToArray();
            var documents = new DocFlowFactory().GetDocumentBriefData(docIds);

            var xmlHelper = new SchemeXmlHelper(schemeOne.XmlScheme);
            // Получить/изменить атрибут корневого тэга "Case"
            xmlHelper.setRootAttribute("Case", "request");
            // Each document carries its date as dd.MM.yyyy, or empty when it has none. Its note is
            // the request number of the first found pair with the same docflow id.
            string clearScheme = xmlHelper.AppendDocuments(
                documents.Select(b => new DocumentToScheme
                {
                    Id = b.DocFlowId.ToString(),
                    DocumentName = b.DocName,
                    DocumentDate = b.Docdate == null ? string.Empty : b.Docdate.Value.ToString("dd.MM.yyyy"),
                    Note = foundDocIds
                            .Where(w => w.docFlowId == b.DocFlowId)
                            .Select(s => s.rqNo)
                            .FirstOrDefault()
                }));
            schemeOne.XmlScheme = clearScheme;
        }
        //===================================================
        public bool updateXmlScheme(SchemeOne _schemeOne)
        {
            // The given scheme replaces any held one, so its existing XML is the base that
            // documents are appended to.
            schemeOne = _schemeOne;
            updateSchemeOneXmlScheme();
            var res = new SchemeFactory().UpdateScheme(schemeOne);
            return res;
        }
    }
    public class FnsRequest
    {
        /// <summary>
        /// Holds only items that passed RequestItem validation; ReadRequest clears it first.
        /// </summary>
        private readonly List<RequestItem> RequestList;
        public readonly IList<string> notFoundDocs;
        /// <summary>
        /// Can hold duplicate pairs; foundDocIds removes them when read.
        /// </summary>
        private readonly IList<(string rqNo, long docFlowId)> docIds;
        private string _header;
        public string Header => _header;


        //===================================================
        public FnsRequest()
        {
            RequestList = new List<RequestItem>();
            notFoundDocs = new List<string>();
            docIds = new List<(string rqHead, long rqId)>();
            _header = string.Empty;
        }
        //===================================================
        public int allRequestsCount => RequestList.Count;
        //===================================================
        public int foundDocIdsCount => docIds.Count;
        //===================================================
        public IList<(string rqNo, long docFlowId)> foundDocIds => docIds.Distinct().ToList();
        /// <summary>
        /// The header is a CRLF-delimited line starting with the request number; Trim drops the
        /// surrounding CRLFs from the match.
        /// </summary>
        private const string HeaderPattern = @"(?:\r\n)(Требование\s№\s\d+\D+)(?:\r\n)";
        /// <summary>
        /// With Singleline the lazy match runs from "1." across line breaks to the first semicolon,
        /// so one block can span several lines.
        /// </summary>
        private const string TextBlockPattern = @"(1\.)(.*?)(\;)";
        //===================================================
        public void ReadRequest(string pdfPath)
        {
            RequestList.Clear();

            // The PDF bytes are turned into plain text before either pattern runs.
            var text = TextReader.InnerTextClass.GetInnerText(System.IO.File.ReadAllBytes(pdfPath), ".pdf");
            var mc = Regex.Matches(text, HeaderPattern, RegexOptions.Singleline);
            // Only the first header match is used; with no match the header stays empty.
            _header = mc.Count > 0 ? mc[0].Value.Trim() : string.Empty;

            mc = Regex.Matches(text, TextBlockPattern, RegexOptions.Singleline);
            RequestList.AddRange(
                mc.Cast<Match>()
                .Select(s => new RequestItem(s.Value))
                .Where(ri => ri.isValid)
            );
            // Resolving runs only after all items are parsed, once per item.
            setDocumentList();
        }
        //===================================================
        private void addNotFoundDoc(string notFoundDoc)
        {
            notFoundDocs.Add(notFoundDoc);
        }
        //===================================================
        private void setDocumentList()
        {
            var counterAgentFactory = new SubjectFactory();
            var docFlowFactory = new DocFlowFactory();
            var diadocFlowFactory = new DiadocFlowFactory();


            foreach (var item in RequestList)
            {
                // An item whose INN and KPP match no counterparty is recorded as not found, with
                // its cleaned text.
                var subject = counterAgentFactory.GetSubjectRow(item.Inn, item.Kpp, false);
                if (subject == null)
                {
                    addNotFoundDoc(item.Text);
                    continue;
                }

                long docFlowId = -1;
                // Only the first word of the title, in upper case, is compared against document
                // names.
                var tt = item.Title.Split(' ').First().ToUpper();

                // Candidates match the counterparty, document number and date; ids with no brief
                // data are dropped.
                var docFlowBriefDatas = docFlowFactory.GetDocAnyData(subject.Id, item.Number, item.Date) // List<long>
                                .Select(s => docFlowFactory.GetSingleDocumentBriefData(s))  // IList<DocFlowBriefData>
                                .Where(w => w != null);
                foreach (var docFlowBriefData in docFlowBriefDatas)
                {
                    var d = docFlowBriefData.DocName.ToUpper();
                    // Skips candidates whose upper-cased name does not begin with the title's
                    // first word.
                    if (!d.StartsWith(tt)) continue;
                    if (docFlowBriefData.Flowtype == QuasaNex.Domain.Items.DocFlow.FlowType.Diadoc)
                    {
                        // A Diadoc document counts only through a flow entry with status
                        // "Success". Its FlowId is used, or -1 when there is none.
                        var diadocView = diadocFlowFactory.GetDiadocFlowList(docFlowBriefData.DocFlowId)
                                            .FirstOrDefault(f => "Success" == f.Status);
                        docFlowId = diadocView?.FlowId ?? -1;
                    }
                    else
                        docFlowId = docFlowBriefData.DocFlowId;

                    // The first candidate giving a positive id wins, and later candidates are not
                    // checked.
                    if (docFlowId > 0)
                        break;
                }

                // Each item ends up either as a found pair or as not-found text, never both.
                if (docFlowId > 0)
                    docIds.Add((item.rqNo, docFlowId));
                else
                    addNotFoundDoc(item.Text);
            }
        }
        //===================================================
        private void GetCounteragentIds()
        {
            int successfull = 0;
            int unsuccessfull = 0;
            var subjects = new List<SubjectRow>();
            var subjectFactory = new SubjectFactory();
            // Each distinct INN and KPP pair is looked up once, and a counterparty already
            // collected under the same Id is not added twice.
            foreach (var item in RequestList
                                    .Select(s => new { s.Inn, s.Kpp })
                                    .Distinct())
            {
                var subject = subjectFactory.GetSubjectRow(item.Inn, item.Kpp, false);
                if (subject != null)
                {
                    if (!subjects.Any(a => a.Id == subject.Id))
                    {
                        subjects.Add(subject);
                        successfull++;
                    }
                }
                else
                    unsuccessfull++;
            }
        }
    }

    public class RequestItem
    {
        #region Поля
        private string _rqNo;
        private string _text;
        private string _title;
        private string _inn;
        private string _kpp;
        private string _number;
        private DateTime _date;
        private bool _isValid;

        #endregion

        #region Конструкторы
        public RequestItem(string text)
        {
            _isValid = false;
            // Control characters, line breaks among them, are removed, so words split across lines
            // are joined without a space.
            _text = new string(text.Where(ch => !char.IsControl(ch)).ToArray());
            InitRequestItem();
        }
        #endregion

        #region Свойства
        public string rqNo => _rqNo;
        public string Text => _text;
        public string Title => _title;
        public string Inn => _inn;
        public string Kpp => _kpp;
        public string Number => _number;
        public DateTime Date => _date;
        public bool isValid => _isValid;
        private string trim(string s) => String.IsNullOrEmpty(s) ? string.Empty : s.Trim();
        private const string rqNoPattern = @"(?<rqno>^1\.\d+)";
        private const string DocTitlePattern = @"(?<=1\.\d{1}||\d{2}\s)(?<title>(\D+))(?=\s[№|N])";
        private const string DocNumberPattern = @"[N|№]\s*(?<number>(.*?))\s*от";
        private const string DocDatePattern = @"от\s+(?<date>(?:\d{1,2}[./-]\d{1,2}[./-]\d{2,4}|\d{4}[./-]\d{1,2}[./-]\d{1,2}))";
        private const string InnPattern = @"ИНН\s*(?<inn>(?:\d{12}|\d{10}))";
        private const string KppPattern = @"КПП\s*(?<kpp>(?:\d{9}))";

        #endregion

        #region Методы
        private void InitRequestItem()
        {
            // rqNo is the "1." prefix with its digits at the very start of the text, such as
            // "1.12".
            _rqNo = trim(Regex.Match(_text, rqNoPattern, RegexOptions.IgnoreCase).Groups["rqno"].Value);
            _title = trim(Regex.Match(_text, DocTitlePattern, RegexOptions.IgnoreCase).Groups["title"].Value);
            // The number is the text after N or № up to "от", with spaces trimmed; for "№ 7 от" it
            // is "7".
            _number = trim(Regex.Match(_text, DocNumberPattern, RegexOptions.IgnoreCase).Groups["number"].Value);
            _inn = trim(Regex.Match(_text, InnPattern, RegexOptions.IgnoreCase).Groups["inn"].Value);
            _kpp = trim(Regex.Match(_text, KppPattern, RegexOptions.IgnoreCase).Groups["kpp"].Value);
            // The date is the first "от" followed by a day-month-year or year-month-day group. It
            // must also parse with DateTime.TryParse under the current culture.
            bool isDatePattern 
                = DateTime.TryParse(trim(Regex.Match(_text, DocDatePattern, RegexOptions.IgnoreCase).Groups["date"].Value), out _date);

            // An item is valid only when the date parsed and all five strings are non-empty; a
            // block missing its KPP is dropped.
            _isValid = isDatePattern && allStringsNotEmpty(_rqNo, _title, _number, _inn, _kpp);
        }
        //===================================================
        private bool allStringsNotEmpty(params string[] strings) => strings.All(s => !String.IsNullOrEmpty(s));
        //===================================================
        #endregion
    }
    
}
