/*
 * Shows the last-message date and an optional date period for the cabinet exchange. The pickers
 * start at MinDate, which dtpValueChanged displays as a blank field. The period checkbox turns the
 * two period pickers on and off, and dtFrom/dtTo read them. receiveMessage fills the dates from
 * cabinet messages.
 */
using System;
using System.Windows.Forms;
using QuasaNex.Forms.CommonForms;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;

namespace QuasaNex.Forms.Cabinet_CB
{
    public partial class CabinetCbExchangeControl : ExchangeControl
    {
        const string cDateFormat = "dd.MM.yyyy";
        //задам значения по умолчанию на случай если захотим без указания дат получить все )))
        private System.Windows.Forms.DateTimePicker dtpLatMsg;
        private System.Windows.Forms.CheckBox cbPeriod;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox GB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label label3;

        public CabinetCbExchangeControl(QuasaNex.Domain.Items.HttpExchange.Settings settings) : base(settings)
        {
            InitializeComponent();
            // MinDate serves as the "no date" value, and dtpValueChanged renders it blank.
            dtpLatMsg.Value = dtpLatMsg.MinDate;
            dtpFrom.Value = dtpFrom.MinDate;
            dtpTo.Value = DateTime.Now;
        }


        public DateTime? dtFrom
        {
            // Returns null while the period box is unchecked. .Date drops the time, so 15.03 14:20
            // becomes 15.03 00:00.
            get { return cbPeriod.Checked ? (DateTime?)dtpFrom.Value.Date : null; }
        }


        public DateTime? dtTo
        {
            get { return cbPeriod.Checked ? (DateTime?)dtpTo.Value.Date : null; }
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            dtpFrom.Enabled = cbPeriod.Checked;
            dtpTo.Enabled = cbPeriod.Checked;
        }

        private void CabinetCbExchangeControl_Load(object sender, EventArgs e)
        {
            // Starts with no period, so dtFrom and dtTo return null until the user ticks the box.
            cbPeriod.Checked = false;
        }

        private void dtpValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = sender as DateTimePicker;
            // A single space as CustomFormat blanks the text when the date is MinDate; any other
            // date shows as dd.MM.yyyy.
            dtp.CustomFormat = (dtp.Value.Date != dtp.MinDate.Date) ? cDateFormat : " ";
        }

        public override void receiveMessage(object message)
        {
            MessageCabinetCBR mesg = message as MessageCabinetCBR;
            // Messages that are not MessageCabinetCBR go to the base control.
            if (mesg != null)
            {
                if (mesg.messageType == MessageCabinetCbrType.msgLastDateTime)
                {
                    // A message without a date maps to MinDate, which is shown blank.
                    dtpLatMsg.Value = mesg.DT.HasValue ? mesg.DT.Value.Date : dtpLatMsg.MinDate;
                    // The period start follows the last-message date, so a later run can begin
                    // from it.
                    dtpFrom.Value = dtpLatMsg.Value.Date;
                }
            }
            else
                base.receiveMessage(message);
        }
    }
}
