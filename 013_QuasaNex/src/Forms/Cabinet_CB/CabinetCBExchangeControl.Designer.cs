namespace QuasaNex.Forms.Cabinet_CB
{
    partial class CabinetCbExchangeControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dtpLatMsg = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.P1.SuspendLayout();
            this.P2.SuspendLayout();
            this.SuspendLayout();
            // 
            // P1
            // 
            this.P1.Controls.Add(this.dtpLatMsg);
            this.P1.Controls.Add(this.label4);
            this.P1.Size = new System.Drawing.Size(764, 43);
            // 
            // P2
            // 
            this.P2.Location = new System.Drawing.Point(0, 43);
            this.P2.Size = new System.Drawing.Size(764, 418);
            // 
            // memo
            // 
            this.memo.Size = new System.Drawing.Size(764, 418);
            // 
            // dtpLatMsg
            // 
            this.dtpLatMsg.CustomFormat = cDateFormat;
            this.dtpLatMsg.Enabled = false;
            this.dtpLatMsg.Location = new System.Drawing.Point(176, 10);
            this.dtpLatMsg.Name = "dtpLatMsg";
            this.dtpLatMsg.Size = new System.Drawing.Size(131, 20);
            this.dtpLatMsg.TabIndex = 11;
            this.dtpLatMsg.ValueChanged += new System.EventHandler(this.dtpValueChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(13, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 21);
            this.label4.TabIndex = 6;
            this.label4.Text = "Дата последнего сообщения";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CabinetCbExchangeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CabinetCbExchangeControl";
            this.Size = new System.Drawing.Size(764, 461);
            this.Load += new System.EventHandler(this.CabinetCbExchangeControl_Load);
            this.P1.ResumeLayout(false);
            this.P2.ResumeLayout(false);
            this.P2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DateTimePicker dtpLatMsg;
        private System.Windows.Forms.Label label4;
    }
}
