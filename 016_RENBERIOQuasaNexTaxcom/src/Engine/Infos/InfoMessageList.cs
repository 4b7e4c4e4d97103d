/*
 * Collects a parsed message list for one direction and groups its documents by flow id, so several
 * documents of one flow share a list. A last record time and a last flag are stored through
 * setters and read back, the time also as text with milliseconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuasaNex.Domain.Items.TaxCom;
using RENBERIO.QuasaNex.Taxcom.Engine.Parsers;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Infos
{
    public class InfoMessageList : Info
    {
        private DateTime? _lastRecordDateTime;
        private bool _isLast;

        public static InfoMessageList InfoMessageListFromStream(TaxComDirection direction, Stream stream)
        {
            var req = new InfoMessageList(direction);
            req.loadFromStream(stream);
            return req;
        }

        public readonly TaxComDirection Direction;
        public readonly Dictionary<string, List<MessageListDocument>> MessageList;
        
        public DateTime? LastRecordDateTime => _lastRecordDateTime;

        /// <summary>
        /// Formats the time as year-month-day hours:minutes:seconds with milliseconds, or gives an
        /// empty string when no time is set.
        /// </summary>
        public string LastRecordDateTimeAsString => (_lastRecordDateTime != null) ?
            _lastRecordDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss.fff")
            : string.Empty;

        public bool IsLast => _isLast;
        public void setIsLast(bool Value)
        {
            _isLast = Value;
        }
        public void setLastRecordDateTime(DateTime? dt)
        {
            _lastRecordDateTime = dt;
        }

        /// <summary>
        /// Appends to the existing list for the document's flow id or starts a new one, so repeated
        /// flow ids are accepted.
        /// </summary>
        public void AddDoc(MessageListDocument doc)
        {
            if (MessageList.ContainsKey(doc.DocFlowId))
                MessageList[doc.DocFlowId].Add(doc);
            else
                MessageList.Add(doc.DocFlowId, new List<MessageListDocument> { doc });
        }
        
        public InfoMessageList(TaxComDirection direction) {
            Direction = direction;
            _isLast = false;
            _lastRecordDateTime = null;

            MessageList = new Dictionary<string, List<MessageListDocument>>();
        }
        
        /// <summary>
        /// Uses Dictionary.Add, so a flow id that is already present throws ArgumentException
        /// instead of appending as AddDoc does.
        /// </summary>
        public void addMessageListItem(string DocFlowId,
            string ReglamentCode,
            string TransactionCode,
            string IdentifiersInternalId,
            string TypeName,
            string TypeResignRequired)
        {
            MessageList.Add(DocFlowId, new List<MessageListDocument>() 
            { 
                new MessageListDocument() 
                {
                DocFlowId = DocFlowId,
                ReglamentCode = ReglamentCode,
                TransactionCode = TransactionCode,
                IdentifiersInternalId = IdentifiersInternalId,
                TypeName = TypeName, 
                TypeResignRequired = TypeResignRequired
                }
            });
        }

        protected override parserXml getParser(Stream stream)
        {
            return new parserMessageList(this, stream);
        }
    }

    /// <summary>
    /// One document entry of the list; every value is kept as a string, including the resign flag.
    /// </summary>
    public class MessageListDocument
    {
        public string DocFlowId { get; set; }
        public string ReglamentCode { get; set; }
        public string TransactionCode { get; set; }
        public string IdentifiersInternalId { get; set; }
        public string TypeName { get; set; }
        public string TypeResignRequired { get; set; }
    }
    
}
