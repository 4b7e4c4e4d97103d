// The exchange view of TaxComLoginExchangeForm: the headers of the last incoming/outgoing message lists over
// the log of the exchange.
using System;
using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.Forms.TaxCom
{
    public class TaxComExchangeControl : ExchangeControl
    {
        private readonly Label lbIncoming = new Label { Location = new Point(8, 4), AutoSize = true, Text = "Входящие: -" };
        private readonly Label lbOutcoming = new Label { Location = new Point(8, 22), AutoSize = true, Text = "Исходящие: -" };

        /// <summary>
        /// Both header labels go into the base control's P1 panel.
        /// </summary>
        public TaxComExchangeControl() => P1.Controls.AddRange(new Control[] { lbIncoming, lbOutcoming });

        /// <summary>
        /// Log lines are passed straight to the base's receiveMessage.
        /// </summary>
        public void memoAppendText(string message) => receiveMessage(message);

        public void showIncomingMessageListHeader(bool isLast, DateTime? lastRecordDateTime, DateTime? requestDateTime) =>
            setHeader(lbIncoming, "Входящие", isLast, lastRecordDateTime, requestDateTime);

        public void showOutcomingMessageListHeader(bool isLast, DateTime? lastRecordDateTime, DateTime? requestDateTime) =>
            setHeader(lbOutcoming, "Исходящие", isLast, lastRecordDateTime, requestDateTime);

        private void setHeader(Label label, string name, bool isLast, DateTime? last, DateTime? request)
        {
            // Calls from another thread are reposted to the UI thread with BeginInvoke, which
            // returns without waiting.
            if (InvokeRequired) { BeginInvoke(new Action(() => setHeader(label, name, isLast, last, request))); return; }
            // Null dates format as empty text, giving "запрос , последняя запись ". isLast picks
            // the suffix that says whether the list came in full.
            label.Text = $"{name}: запрос {request:dd.MM.yyyy HH:mm:ss}, последняя запись {last:dd.MM.yyyy HH:mm:ss}{(isLast ? ", список получен полностью" : ", есть ещё")}";
        }
    }
}
