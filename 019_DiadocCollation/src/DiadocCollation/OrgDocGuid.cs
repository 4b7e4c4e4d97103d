/*
 * Holds one result row of a collation. The Excel side is in Org, Doc, URL, Status and xlDate, and
 * the matched archive side is in the arx properties. Guid has no setter; it is recomputed on every
 * URL assignment.
 */
using System;

namespace DiadocCollation
{
    public class OrgDocGuid
    {
        public long FlowId { get; set; }
        public string Org { get; set; }
        public string Doc { get; set; }
        private string _guid;
        public string Guid { get { return _guid; } }
        private string _url;
        public string URL
        {
            get { return _url; }
            set
            {
                _url = value;
                // Takes the last 36 characters: a 40-character URL gives characters 4 to 39, while
                // a URL of 36 characters or fewer gives an empty Guid. A null URL makes this line
                // throw.
                _guid = _url.Length > 36 ? _url.Substring(_url.Length - 36, 36) : string.Empty;
            }
        }
        public string DocType { get; set; }
        public string Status { get; set; }
        public DateTime? xlDate { get; set; }

        public string arxOrg { get; set; }
        public string arxDoc { get; set; }
        public string arxStatus { get; set; }
        private string _arxType;
        /// <summary>
        /// The raw type is stored and translated on every read; a name not in the table, or an
        /// empty one, is returned as stored.
        /// </summary>
        public string arxType { get { return ddDocTypeToString(_arxType); } set { _arxType = value; } }
        private DateTime? _arxLoadDate;
        public DateTime? arxLoadDate { get { return _arxLoadDate; } set { _arxLoadDate = value; } }
        /// <summary>
        /// Uses the current culture's default date and time format; empty when there is no load
        /// date.
        /// </summary>
        public string arxStrLoadDate { get { return _arxLoadDate.HasValue ? _arxLoadDate.Value.ToString() : string.Empty; } }

        //==========================================================================
        private string ddDocTypeToString(string docType)
        {
            if (!string.IsNullOrEmpty(docType))
            {
                switch (docType)
                {
                    case "Nonformalized": return "Неформализованный документ";
                    case "Invoice": return "Счет -фактура";
                    case "Torg12": return "Накладная";
                    case "InvoiceRevision": return "Исправление счета-фактуры";
                    case "InvoiceCorrection": return "Корректировочный счет-фактура";
                    case "InvoiceCorrectionRevision": return "Исправление корректировочного СФ";
                    case "AcceptanceCertificate": return "Акт";
                    case "ProformaInvoice": return "Счет";
                    case "PriceList": return "Ценовой лист";
                    case "PriceListAgreement": return "Протокол согласования цены";
                    case "ReconciliationAct": return "Акт сверки";
                    case "Contract": return "Договор";
                    case "ServiceDetails": return "Детализация";
                    case "SupplementaryAgreement": return "Доп. соглашение к договору";
                    case "UniversalTransferDocument": return "УПД";
                    case "UniversalTransferDocumentRevision": return "Исправление УПД";
                    case "UniversalCorrectionDocument": return "УКД";
                    case "UniversalCorrectionDocumentRevision": return "Исправление УКД";
                    case "Torg2": return "Акт об установленном расхождении ТОРГ-2";
                    case "Waybill": return "Транспортная накладная";
                    case "PowerOfAttorney": return "Доверенность";
                    case "Letter": return "Письмо";
                    case "Unknown": return "Неизвестный тип документа";
                    case "ContractInvoice": return "Договор -Счёт";
                    case "ContractLicense": return "Лицензионный договор";
                    default: break;
                }
            }
            return docType;
        }
        //==========================================================================
        public bool IsValid()
        {
            // DocType, Direction and the arx fields are not checked. A row fails when its URL is
            // too short to yield a Guid.
            return (xlDate.HasValue) && (!string.IsNullOrEmpty(Guid)) && (!string.IsNullOrEmpty(Org)) && (!string.IsNullOrEmpty(Doc)) && (!string.IsNullOrEmpty(Status));
        }
        public string Direction { get; set; }
    }
}
