/*
 * Fills an InfoMeta from meta XML using the base document-order walk. Container, docflow and
 * description attributes go straight onto meta. Each Document element adds a new metaDocument held
 * in MD, and the MainImage, MainImageSignature and ExternalCard elements that follow fill it with
 * their Path values.
 */
using RENBERIO.QuasaNex.Taxcom.Engine.Infos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Parsers {

    public class parserMeta : parserXml {
        private readonly InfoMeta meta;
        private metaDocument MD;

        public parserMeta(InfoMeta meta, Stream xmlStream) : base(xmlStream) {
            this.meta = meta;
        }

        protected override Dictionary<string, Action<XmlElement>> assignPdict() => new Dictionary<string, Action<XmlElement>>
        {
            { "ContainerDescription".ToLower(),onContainerDescription},
            { "DocFlow".ToLower(),onDocFlow},
            { "Description".ToLower(),onDescription},
            { "Documents".ToLower(),null},
            { "Document".ToLower(),onDocument},
            { "Files".ToLower(),null},
            { "MainImage".ToLower(),onMainImage},
            { "MainImageSignature".ToLower(),onMainImageSignature},
            { "ExternalCard".ToLower(),onExternalCard}
        };

        private void onContainerDescription(XmlElement E) {
            valueAction(A("RequestDateTime", E), s => meta.setRqDateTime(xmlStrToDateTime(s)));
        }

        private void onDocFlow(XmlElement E) {
            valueAction(A("Id", E), s => meta.DocFlowId = s);
        }

        private void onDescription(XmlElement E) {
            // A missing Date leaves DescriptionDate as it was; a present value that is too short
            // or unparsable is assigned as null.
            valueAction(A("Date", E), s => meta.DescriptionDate = xmlStrToDateTime(s));
        }

        private void onDocument(XmlElement E) {
            MD = new metaDocument();
            meta.addDocument(MD);
            valueAction(A("TransactionCode", E), s => MD.TransactionCode = s);
            valueAction(A("ReglamentCode", E), s => MD.ReglamentCode = s);
        }

        private void onMainImage(XmlElement E) {
            // MD is null before the first Document element, so these path elements must come after
            // one.
            valueAction(A("Path", E), s => MD.MainImagePath = s);
        }

        private void onMainImageSignature(XmlElement E) {
            valueAction(A("Path", E), s => MD.MainImageSignaturePath = s);
        }

        private void onExternalCard(XmlElement E) {
            valueAction(A("Path", E), s => MD.ExternalCardPath = s);
        }
    }
}
