/*
 * DocReview is a display row for one document in the main tree. It holds the organisation and
 * counterparty with their INN and KPP, department, dates, flow type and status fields. Two values
 * are computed: DocDateString falls back to a formatted DocDate, and FlowTypeValue turns the
 * numeric FlowType and FlowSubType into a label. Equals and GetHashCode use the same five members,
 * so rows can be matched in hash-based collections. One of those members is the computed
 * DocDateString.
 */
using QuasaNex.Domain.Items.Dossier;
using System;
using System.Collections.Generic;


namespace QuasaNex.Domain.Items.MainTreeView
{
    public class DocReview
    {
        /// <summary>
        /// A null backing value means "not set explicitly", which tells the getter to derive the
        /// text from DocDate.
        /// </summary>
        private string _docDateString;

        public long DocId { get; set; }

        public string DocName { get; set; }

        //  Организация, инн, кпп
        public int OrgId { get; set; }
        public string OrgName { get; set; }
        public string OrgInn { get; set; }
        public string OrgKpp { get; set; }


        //  Контрагент, инн, кпп
        public int? CounterId { get; set; }
        public string CounterName { get; set; }
        public string CounterInn { get; set; }
        public string CounterKpp { get; set; }

        public string DocDateString
        {
            get
            {
                // An explicit value, even an empty string, takes priority over DocDate. Only null
                // triggers the fallback.
                if (_docDateString == null)
                {
                    if (DocDate != null)
                    {
                        // The custom format gives a two-digit day, a two-digit month and a
                        // four-digit year separated by dots.
                        return DocDate.Value.ToString("dd.MM.yyyy");
                    }
                }

                // This is reached either with the explicit value or with null, when neither the
                // string nor DocDate is set.
                return _docDateString;
            }
            set
            {
                _docDateString = value;
            }
        }

        public DateTime? DocDate { get; set; }

        public string DocNumber { get; set; }

        public DateTime? Last { get; set; }

        public DateTime? SendDate { get; set; }

        public short? FlowType { get; set; }

        public string Direction { get; set; }

        public string DiadocUrl { get; set; }

        public bool ExistInnertext { get; set; }

        public string FlowTypeValue
        {
            get
            {
                // A null FlowType yields an empty string.
                if (FlowType != null)
                {
                    switch (FlowType.Value)
                    {
                        case 0:
                            // For flow type 0 the label depends on FlowSubType. Reading .Value
                            // throws InvalidOperationException if FlowSubType is null, so
                            // FlowSubType must be set whenever FlowType is 0.
                            switch ((ScanDocumentType)FlowSubType.Value)
                            {
                                case ScanDocumentType.DocRobot:
                                    return "Док. с диска/Докробот";
                                case ScanDocumentType.TaxcomFiler:
                                    return "Док. с диска/Такском";
                                case ScanDocumentType.AstralEdo:
                                    return "Док. с диска/Астрал";
                                case ScanDocumentType.DiscDocument:
                                    return "Документ с диска";
                                case ScanDocumentType.ScanDocument:
                                    return "Скан-копия";
                                // A subtype byte that matches no ScanDocumentType member listed
                                // here gives an empty label.
                                default:
                                    return string.Empty;
                            }
                        case 1:
                            return "Диадок";
                        case 2:
                            return "Контур.Экстерн";
                        case 3:
                            return "СБИС (Saby Docs)";
                        case 100:
                            return "КИАС";
                        case 5:
                            return "TaxCom";
                        case 200:
                            return "ЛК Банка России";
                    }
                }

                // Flow type values with no case, such as 4, fall through to here and give an empty
                // string.
                return string.Empty;
            }
        }

        public DateTime LoadDate { get; set; }

        public DateTime? LastUpdateTime { get; set; }

        public DateTime? FiinishFlowDate { get; set; }

        public string DiadocStatus { get; set; }

        public string DiadocStatusRus { get; set; }

        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }

        public byte? FlowSubType { get; set; }

        public bool IsArchive { get; set; }

        public string PacketId { get; set; }

        public DateTime? DateToCertificate { get; set; }

        public bool HasRichedData { get; set; }

        //  инн кпп контрагента - это для поиска корректных
        public string CounterInnKpp { get; set; }
        public string BriefcaseNote { get; set; }

        public string Comment { get; set; }

        public override bool Equals(object obj)
        {
            // DocDateString is compared through its getter, so a row with an explicit date string
            // and a row with only a matching DocDate compare equal. String members use ordinal
            // equality, where two nulls are equal.
            if (obj is DocReview p && 
                this.DocId == p.DocId &&
				this.OrgName == p.OrgName &&
				this.CounterName == p.CounterName &&
				this.DocDateString == p.DocDateString &&
                this.Last == p.Last)
			{
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
			// The hash uses the same five members as Equals. It multiplies by a constant and adds
			// each member's hash. Overflow wraps in C#'s default unchecked context, so large
			// values never throw.
			var hashCode = 1722550897;
			hashCode = hashCode * -1521134295 + DocId.GetHashCode();
			// EqualityComparer<string>.Default returns 0 for a null string, so null names hash
			// without throwing.
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(OrgName);
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CounterName);
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DocDateString);
			// A null Last hashes to 0 through Nullable.GetHashCode.
			hashCode = hashCode * -1521134295 + Last.GetHashCode();
			return hashCode;
        }
    }
}
