/*
 * Holds the parsed contents of a card file, namely its identifiers, type, description, additional
 * name/value pairs and the sending and receiving parties, and maps them onto container and flow
 * rows. A document title, number and date are derived from the description date and from
 * additional parameters looked up by name. Sender and receiver can each be given as an abonent or
 * as an organization, and lookups prefer the abonent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalleRo.Data;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.TaxCom;
using RENBERIO.QuasaNex.Taxcom.Engine.Parsers;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Infos
{
    public class InfoCard : Info
    {
        public struct CardType
        {
            public string Name;
            public bool? ResignRequired;

            public CardType(string Name, bool? ResignRequired)
            {
                this.Name = Name;
                this.ResignRequired = ResignRequired;
            }
        }

        public struct CardDescription
        {
            public DateTime? Date;
            public string Comment;
            public string Title;

            public CardDescription(DateTime? Date, string Comment, string Title)
            {
                this.Date = Date;
                this.Comment = Comment;
                this.Title = Title;
            }
        }

        public sealed class Abonent : TaxComOrgAbonent
        {
            public Abonent(string Name, string Inn, string Kpp, string TaxComID, string Type)
                : base(Name, Inn, Kpp, TaxComID, Type) { }
        }

        public sealed class Organization: TaxComOrgAbonent
        {
            public Organization(string Name, string Inn, string Kpp, string TaxComID, string Type)
                : base(Name, Inn, Kpp, TaxComID, Type) { }
        }

        public struct AdditionalParameter
        {
            public string Name;
            public string Value;

            public AdditionalParameter(string Name, string Value)
            {
                this.Name = Name;
                this.Value = Value;
            }
        }

        public string InternalId;
        public string ParentDocumentInternalId;
        public string ExternalIdentifier;
        public CardType type;
        public CardDescription Description;
        public IList<AdditionalParameter> AdditionalData;
        public Abonent Sender;
        public Abonent Receiver;
        public Organization SenderOrganization;
        public Organization ReceiverOrganization;

        public static InfoCard InfoCardFromFile(string cardFilePath)
        {
            var infoCard = new InfoCard();
            infoCard.loadFromFile(cardFilePath);
            return infoCard;
        }

        public static InfoCard InfoCardFromStream(Stream stream)
        {
            var infoCard = new InfoCard();
            infoCard.loadFromStream(stream);
            return infoCard;
        }

        /// <summary>
        /// Parties start as null so callers can test which form the parser filled; the additional
        /// data list starts empty so lookups never meet null.
        /// </summary>
        public InfoCard()
        {
            Sender = null;
            Receiver = null;
            SenderOrganization = null;
            ReceiverOrganization = null;
            AdditionalData = new List<AdditionalParameter>();
        }

        protected override parserXml getParser(Stream stream)
        {
            return new parserCard(this, stream);
        }

        /// <summary>
        /// DocDate keeps only the date part. Both party ids are cleared here;
        /// DBWriter.createContainer sets them afterwards, along with the comment.
        /// </summary>
        public void toTaxComContainer(TaxComContainer container)
        {
            container.InternalId = InternalId;
            container.ParentDocumentInternalId = ParentDocumentInternalId;
            container.ExternalIdentifier = ExternalIdentifier;
            container.DocDate = Description.Date.HasValue ? (DateTime?)Description.Date.Value.Date : null;
            container.Type = type.Name;
            
            container.Sender_ID = null;
            container.Receiver_ID = null;

            container.Comment = Description.Comment;
            container.Title = getDocTitle();
        }

        /// <summary>
        /// Compares names after upper-casing both sides and takes the first match; an absent, null
        /// or empty value yields the empty string.
        /// </summary>
        private string AdditionalDataValueByName(string name)
        {
            string val = AdditionalData.Where(w => (name.ToUpper() == w.Name.ToUpper()))
                .Select(s => s.Value).FirstOrDefault();
            
            if (!string.IsNullOrEmpty(val))
                return val;
            else
                return string.Empty;
        }

        /// <summary>
        /// Joins whichever parts exist, each with a leading space; for number 15, sum 100 and no
        /// date the result is " № 15 на сумму 100 руб.", and with none of them it is empty.
        /// </summary>
        public string getDocTitle() 
        {
            string n = (string.IsNullOrEmpty(docNum))  ? string.Empty : " № " + docNum;
            string d = (string.IsNullOrEmpty(docDate)) ? string.Empty : " от " + docDate;
            string s = (string.IsNullOrEmpty(docSumma)) ? string.Empty : string.Format(" на сумму {0} руб.",docSumma);

            return n + d + s;
        }

        private string docSumma => AdditionalDataValueByName("Сумма");

        /// <summary>
        /// Uses the description date formatted dd.MM.yyyy when it is set, otherwise the ДатаДок
        /// parameter, otherwise ДатаСчФ, which may be empty.
        /// </summary>
        private string docDate {
            get 
            {
                string res = Description.Date.HasValue ? Description.Date.Value.Date.ToString("dd.MM.yyyy") : string.Empty;
                if (!string.IsNullOrEmpty(res))
                    return res;

                res = AdditionalDataValueByName("ДатаДок");
                if (!string.IsNullOrEmpty(res))
                    return res;

                return AdditionalDataValueByName("ДатаСчФ");
            }
        }

        /// <summary>
        /// Uses НомДок, falling back to Номер when that is empty.
        /// </summary>
        private string docNum 
        {
            get 
            {
                string res = AdditionalDataValueByName("НомДок");
                if (string.IsNullOrEmpty(res))
                    res = AdditionalDataValueByName("Номер");

                return res;
            }
        }

        /// <summary>
        /// Parses with the current culture; an empty or unparsable string gives null rather than an
        /// exception.
        /// </summary>
        private DateTime? stringToDateTime(string s)
        {
            DateTime res;
            if (DateTime.TryParse(s, out res))
                return res;
            else
                return null;
        }

        public void toTaxComFlow(TaxComDocFlow flow) 
        {
            // The date goes through its string form, so a description date is formatted and then
            // parsed again, and a text parameter that does not parse leaves DocDate null.
            flow.DocDate = stringToDateTime(docDate);
            flow.DocNum = docNum;

            flow.DocType = getDocType();
            flow.DocTypeId = getDocTypeId();
        }

        /// <summary>
        /// Compares the receiver (abonent first, else organization) with the given INN and KPP: a
        /// match means incoming, any other value outgoing; with no receiver the result is null.
        /// </summary>
        public TaxComDirection? getFlowDirection(string recvrINN, string recvrKPP)
        {
            TaxComOrgAbonent abonent = Receiver;
            if (abonent == null)
                abonent = ReceiverOrganization;

            if (abonent != null)
                return (abonent.isEqInnKpp(recvrINN, recvrKPP)) ? TaxComDirection.tcdIn : TaxComDirection.tcdOut;

            return null;
        }

        private int? getDocType()
        {
            return null;
        }
        private int? getDocTypeId()
        {
            return null;
        }
    }
}
