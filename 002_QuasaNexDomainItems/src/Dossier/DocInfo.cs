/*
 * Holds a document's identity fields and its sender and receiver organizations. Each organization
 * is stored as INN, KPP and name.
 */
using System;

namespace QuasaNex.Domain.Items.Dossier
{
    public class DocInfo
    {
        public string MainDoc { get; set; } // = Document.Function
        public string DocType { get; set; } // = Document.Type
        public string DocTypeName { get; set; } // = DocumentType.DocType.Name
        public int DocTypeId { get; set; } // = DocumentType.Id
        public string DocNum { get; set; } // = Document.Number
        public string DocDate { get; set; }// = Document.Date
        public string DocName { get; set; }// = Document.Title
        public Org Sender { get; set; }  // отправитель документа
        public Org Reciever { get; set; }  // получатель документа

        /// <summary>
        /// Creates both Org objects, so Sender and Reciever start non-null with all their fields
        /// null.
        /// </summary>
        public DocInfo()
        {
            Sender = new Org();
            Reciever = new Org();
        }

        /// <summary>
        /// Org is nested, so code outside this class refers to it as DocInfo.Org, as ScanFlowRow
        /// does for its sender and receiver.
        /// </summary>
        public class Org
        {
            public string Inn { get; set; }
            public string Kpp { get; set; }  
            public string Name { get; set; }
        }
    }
}
