/*
 * Shows an exchange view for one set of Settings, with a read-only date picker for the last
 * message date above the inherited message area. The constructor sets the picker to its MinDate,
 * and dtpValueChanged treats MinDate as "no date" by switching its CustomFormat to a single space.
 * Messages go straight to the base view.
 */
using System;
using System.Windows.Forms;

using QuasaNex.Domain.Items.HttpExchange;

using RENBERIO.QuasaNex.CabinetCBR.Exchange;

namespace QuasaNex.Forms.Cabinet_CB
{
    public partial class CabinetCbExchangeControl : CommonForms.ExchangeControl
    {
        const string cDateFormat = "dd.MM.yyyy";

        public CabinetCbExchangeControl(Settings settings) : 
            base(settings)
        {
            InitializeComponent(); 
            dtpLatMsg.Value = dtpLatMsg.MinDate;
        }

        private void CabinetCbExchangeControl_Load(object sender, EventArgs e)
        {

        }

        private void dtpValueChanged(object sender, EventArgs e)
        {
            DateTimePicker d = sender as DateTimePicker; 
            // A value whose date equals MinDate gets a blank format, and any other value gets
            // "dd.MM.yyyy".
            d.CustomFormat = (d.Value.Date == d.MinDate.Date) ? " " : cDateFormat;
        }

        public override void receiveMessage(object message)
        {
            base.receiveMessage(message);
        }
    }
}
