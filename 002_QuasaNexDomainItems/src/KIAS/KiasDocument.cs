/*
 * KiasDocument is a document-flow row for one document, with its numbers, dates, type, department,
 * subject, file data and a history of status entries. The content and its signature are held in
 * two memory streams. Both streams are created once in the constructor and exposed read-only, so
 * callers write into the same instances. The current Status is not stored. It is derived each time
 * from the status history, and FileName keeps DocName in step whenever it is assigned.
 */
using QuasaNex.Domain.Items.DocFlow;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuasaNex.Domain.Items.KIAS
{
    public class KiasDocument: DocFlowRow
    {
        private readonly MemoryStream _doc;
        private readonly MemoryStream _docSign;
        private readonly List<KiasDocStatus> _kiasDocStatuses;
        public KiasDocument()
        {
            _kiasDocStatuses = new List<KiasDocStatus>();
            _doc = new MemoryStream();
            _docSign = new MemoryStream();
        }
        public long FlowId { get; set; }
        public Guid DocId { get; set; }
        public string DocNo { get; set; }
        public DateTime? DocDate { get; set; }
        public string ActNo { get; set; }
        public DateTime? ActDate { get; set; }
        public DateTime? DocCreateDate { get; set; }
        public DateTime? DocSignDate { get; set; }
        public string DocType { get; set; }
        public string Dept { get; set; }
        public string SubjectId { get; set; }
        public string SubjectName { get; set; }
        public int? DepartmentId { get; set; }

        public string Status
        {
            get
            {
                // The entries are sorted by StatusDate and the last one is taken, so the newest
                // entry wins. OrderBy is stable, so when two entries have the same date, the one
                // added later wins. An empty history gives the fixed fallback text below.
                var item = _kiasDocStatuses.OrderBy(ob => ob.StatusDate).LastOrDefault();
                if (item != null)
                    return item.Status;
                else
                    return "Не определен";
            }
        }
        /// <summary>
        /// Doc and DocSign are getter-only, so the stream objects cannot be replaced, only filled
        /// or read.
        /// </summary>
        public Stream Doc { get { return _doc; } }
        public Stream DocSign { get { return _docSign; } }
        public string Json { get; set; }
        public ICollection<KiasDocStatus> KiasDocStatuses
        {
            // The private list is returned as an ICollection, so entries added through this
            // property are the ones Status reads.
            get { return _kiasDocStatuses; }
        }

        private string fileName;
        public string DocStatus { get; set; }
       

        public string FileName {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
                // Setting FileName overwrites DocName with the name minus its folder and
                // extension, so "dir/act.pdf" gives "act". A null FileName gives a null DocName.
                DocName = Path.GetFileNameWithoutExtension(fileName);
            }

        }
        public string Acc { get; set; }

        public bool? ValidateSign { get; set; }

        public string DocName { get; set; }
    }
}
