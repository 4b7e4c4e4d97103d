/*
 * Fills an InfoCard from card XML: the base walk visits every element in document order and runs
 * the handler keyed by its lower-cased tag, and each handler copies attributes into the shared
 * card. Card, AdditionalData, Sender and Receiver map to empty handlers, so the lookup finds a key
 * and their children are still reached. Abonent and Organization then pick the sender or receiver
 * slot from their parent's name.
 */
using RENBERIO.QuasaNex.Taxcom.Engine.Infos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Parsers {

    public class parserCard : parserXml {
        private readonly InfoCard card;

        public parserCard(InfoCard card, Stream xmlStream) : base(xmlStream) {
            this.card = card;
        }

        protected override Dictionary<string, Action<XmlElement>> assignPdict() => new Dictionary<string, Action<XmlElement>>
        {
            { "Card".ToLower(),onCard},
            { "Identifiers".ToLower(),onIdentifiers},
            { "Type".ToLower(),onType},
            { "Description".ToLower(),onDescription},
            { "AdditionalData".ToLower(),onAdditionalData},
            { "AdditionalParameter".ToLower(),onAdditionalParameter},
            { "Sender".ToLower(),onSender},
            { "Receiver".ToLower(),onReceiver},
            { "Abonent".ToLower(),onAbonent},
            { "Organization".ToLower(),onOrganization}
        };

        private void onCard(XmlElement E) {
        }

        private void onIdentifiers(XmlElement E) {
            valueAction(A("InternalId", E), s => card.InternalId = s);
            valueAction(A("ParentDocumentInternalId", E), s => card.ParentDocumentInternalId = s);
        }

        private void onType(XmlElement E) {
            // A missing Name arrives as an empty string. A missing or empty ResignRequired becomes
            // null rather than false, and any value other than true or 1 becomes false.
            card.type = new InfoCard.CardType(A("Name", E), xmlStrToBoolOrNull(A("ResignRequired", E)));
        }

        private void onDescription(XmlElement E) {
            card.Description = new InfoCard.CardDescription(
                xmlStrToDateTime(A("Date", E)), A("Comment", E), A("Title", E));
        }

        private void onAdditionalData(XmlElement E) {
        }

        private void onAdditionalParameter(XmlElement E) {
            var addPrm = new InfoCard.AdditionalParameter(A("Name", E), A("Value", E));
            card.AdditionalData.Add(addPrm);
            // The name check ignores case and only fills an empty type name, keeping the
            // ResignRequired already parsed. Elements are visited in document order, so a Type
            // element placed after this parameter replaces the result.
            if ("DocumentType".ToUpper() == addPrm.Name.ToUpper() && !String.IsNullOrEmpty(addPrm.Value) && String.IsNullOrEmpty(card.type.Name)) {
                card.type = new InfoCard.CardType(addPrm.Value, card.type.ResignRequired);
            }
        }

        private void onSender(XmlElement E) {
        }

        private void onReceiver(XmlElement E) {
        }

        private void onAbonent(XmlElement E) {
            var abonent = new InfoCard.Abonent(A("Name", E), A("Inn", E), A("Kpp", E), A("Id", E), A("Type", E));
            // Only a parent named Sender, in any case, selects the sender slot; Receiver or any
            // other parent selects the receiver slot.
            if ("Sender".ToLower() == E.ParentNode.Name.ToLower()) {
                card.Sender = abonent;
            } else {
                card.Receiver = abonent;
            }
        }

        private void onOrganization(XmlElement E) {
            var org = new InfoCard.Organization(A("Name", E), A("Inn", E), A("Kpp", E), A("Id", E), A("Type", E));
            if ("Sender".ToLower() == E.ParentNode.Name.ToLower()) {
                card.SenderOrganization = org;
            } else {
                card.ReceiverOrganization = org;
            }
        }
    }
}
