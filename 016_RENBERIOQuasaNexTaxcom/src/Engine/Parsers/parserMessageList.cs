/*
 * Builds an InfoMessageList from message-list XML through an inline handler table. Two pieces of
 * state carry over between handlers: the latest docflow Id and the document currently being
 * filled.
 */
using RENBERIO.QuasaNex.Taxcom.Engine.Infos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Parsers {

    public class parserMessageList : parserXml {
        private readonly InfoMessageList _infoMl;
        private MessageListDocument mld;
        private string sDocFlowID;

        public parserMessageList(InfoMessageList _infoMl, Stream xmlStream) : base(xmlStream) {
            this._infoMl = _infoMl;
            mld = null;
        }

        protected override Dictionary<string, Action<XmlElement>> assignPdict() => new Dictionary<string, Action<XmlElement>>
        {
            { "identifiers", (E)=>{
                // mld is null until the first document element, so identifiers and type with
                // non-empty values need one before them, and they fill the latest document.
                valueAction(A("InternalId",E),s=>mld.IdentifiersInternalId=s);
            } },{"type",(E)=>{
                valueAction(A("Name",E),s=>mld.TypeName=s);
                valueAction(A("ResignRequired",E),s=>mld.TypeResignRequired=s);
            } },{ "definition",null},
            {"document",(E)=>{
                mld = new MessageListDocument() ;
                // Takes the docflow Id seen most recently before this element in document order;
                // with no earlier docflow, DocFlowId is left unset.
                valueAction(sDocFlowID,s=>mld.DocFlowId=s);
                valueAction(A("ReglamentCode",E),s=>mld.ReglamentCode=s);
                valueAction(A("TransactionCode",E),s=>mld.TransactionCode=s);
                _infoMl.AddDoc(mld);
            } },{ "documents",null},
            { "docflow",(E)=>{
                sDocFlowID=A("Id",E);
            } },
            {"containerdescription",(E)=>{
                // IsLast becomes true only for true in any case or for 1.
                valueAction(A("IsLast",E),s=>_infoMl.setIsLast(xmlStrToBool(s)));
                valueAction(A("RequestDateTime",E),s=>_infoMl.setRqDateTime(xmlStrToDateTime(s)));
                valueAction(A("LastRecordDateTime",E),s=>_infoMl.setLastRecordDateTime(xmlStrToDateTime(s)));
            } }
        };
    }
}
