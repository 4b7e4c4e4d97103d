/*
 * Holds a message with a type that is fixed when it is built (msgText by default), plus settable
 * text and an optional timestamp.
 */
using System;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class MessageCabinetCBR
    {
        private MessageCabinetCbrType _msgType;
        public MessageCabinetCBR()
        {
            _msgType = MessageCabinetCbrType.msgText;
        }

        public MessageCabinetCBR(MessageCabinetCbrType msgType)
        {
            _msgType = msgType;
        }

        public MessageCabinetCbrType messageType { get { return _msgType; } }
        public string Text { get; set; }
        public DateTime? DT { get; set; }
    }
}
