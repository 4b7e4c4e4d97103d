/*
 * Carries one progress or status line with a severity level and a type. The static helpers build
 * text messages at hint, warning or error level. ToString yields the text, so a message displays
 * as plain text.
 */
using System;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class MessageCabinetCBR
    {
        public static MessageCabinetCBR msgHint(string msg)
        {
            return new MessageCabinetCBR() { Text = msg, Level = MessageCabinetCbrLevel.msgHint };
        }

        public static MessageCabinetCBR msgWarning(string msg)
        {
            return new MessageCabinetCBR() { Text = msg, Level = MessageCabinetCbrLevel.msgWarning };
        }

        public static MessageCabinetCBR msgError(string msg)
        {
            return new MessageCabinetCBR() { Text = msg, Level = MessageCabinetCbrLevel.msgError };
        }

        /// <summary>
        /// Defaults to ordinary level and text type. The type can be chosen only through the other
        /// constructor and is read-only afterwards.
        /// </summary>
        public MessageCabinetCBR()
        {
            Level = MessageCabinetCbrLevel.msgOrdinar;
            _msgType = MessageCabinetCbrType.msgText;
        }

        public MessageCabinetCBR(MessageCabinetCbrType msgType)
        {
            Level = MessageCabinetCbrLevel.msgOrdinar;
            _msgType = msgType;
        }
        private MessageCabinetCbrType _msgType;
        public MessageCabinetCbrType messageType { get { return _msgType; } }
        public string Text { get; set; }
        public DateTime? DT { get; set; }
        public MessageCabinetCbrLevel Level { get; set; }
        public override string ToString()
        {
            return Text;
        }
    }

}
