namespace QuasaNex.Forms.Cabinet_CB
{
    partial class CabinetCbExchangeControl
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpLatMsg = new System.Windows.Forms.DateTimePicker();
            this.cbPeriod = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.GB = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.P1.SuspendLayout();
            this.P2.SuspendLayout();
            this.GB.SuspendLayout();
            this.SuspendLayout();
            // 
            // P1
            // 
            this.P1.Controls.Add(this.GB);
            this.P1.Controls.Add(this.dtpLatMsg);
            this.P1.Controls.Add(this.label4);
            this.P1.Size = new System.Drawing.Size(764, 79);
            // 
            // P2
            // 
            this.P2.Location = new System.Drawing.Point(0, 79);
            this.P2.Size = new System.Drawing.Size(764, 382);
            // 
            // memo
            // 
            this.memo.Size = new System.Drawing.Size(764, 382);
            // 
            // dtpLatMsg
            // 
            this.dtpLatMsg.CustomFormat = "dd.MM.yyyy";
            this.dtpLatMsg.Enabled = false;
            this.dtpLatMsg.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpLatMsg.Location = new System.Drawing.Point(23, 34);
            this.dtpLatMsg.Name = "dtpLatMsg";
            this.dtpLatMsg.Size = new System.Drawing.Size(110, 20);
            this.dtpLatMsg.TabIndex = 11;
            this.dtpLatMsg.ValueChanged += new System.EventHandler(this.dtpValueChanged);
            // 
            // cbPeriod
            // 
            this.cbPeriod.AutoSize = true;
            this.cbPeriod.Location = new System.Drawing.Point(11, 0);
            this.cbPeriod.Name = "cbPeriod";
            this.cbPeriod.Size = new System.Drawing.Size(190, 17);
            this.cbPeriod.TabIndex = 7;
            this.cbPeriod.Text = "Получить сообщения за период:";
            this.cbPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbPeriod.UseVisualStyleBackColor = true;
            this.cbPeriod.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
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
            // GB
            // 
            this.GB.Controls.Add(this.label1);
            this.GB.Controls.Add(this.dtpTo);
            this.GB.Controls.Add(this.cbPeriod);
            this.GB.Controls.Add(this.dtpFrom);
            this.GB.Controls.Add(this.label3);
            this.GB.Location = new System.Drawing.Point(246, 9);
            this.GB.Name = "GB";
            this.GB.Size = new System.Drawing.Size(378, 60);
            this.GB.TabIndex = 12;
            this.GB.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "С:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtpTo
            // 
            this.dtpTo.Enabled = false;
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(229, 25);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(129, 20);
            this.dtpTo.TabIndex = 13;
            this.dtpTo.ValueChanged += new System.EventHandler(this.dtpValueChanged);
            // 
            // dtpFrom
            // 
            this.dtpFrom.Enabled = false;
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(43, 25);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(129, 20);
            this.dtpFrom.TabIndex = 12;
            this.dtpFrom.ValueChanged += new System.EventHandler(this.dtpValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(199, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "ПО:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.GB.ResumeLayout(false);
            this.GB.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
