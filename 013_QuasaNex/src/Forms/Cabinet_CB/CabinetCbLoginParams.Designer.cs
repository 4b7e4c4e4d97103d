namespace QuasaNex.Forms.Cabinet_CB
{
    partial class CabinetCbLoginParams
    {
        /// <summary> 
        /// Требуется переменная конструктора.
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
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbEMail = new System.Windows.Forms.GroupBox();
            this.cbSendMails = new System.Windows.Forms.CheckBox();
            this.tbReceiverAddresses = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btSenderPassword = new System.Windows.Forms.Button();
            this.udPort = new System.Windows.Forms.NumericUpDown();
            this.tbMailSender = new System.Windows.Forms.TextBox();
            this.tbSenderPassword = new System.Windows.Forms.TextBox();
            this.tbSmtpHost = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gbNomen = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbNdRazder = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbNdName = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.gbEMail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).BeginInit();
            this.gbNomen.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbExchangeProhibited
            // 
            this.cbExchangeProhibited.Location = new System.Drawing.Point(18, 6);
            // 
            // btCert
            // 
            this.btCert.Enabled = false;
            this.btCert.Location = new System.Drawing.Point(476, 591);
            this.btCert.Visible = false;
            // 
            // tbCertPath
            // 
            this.tbCertPath.Location = new System.Drawing.Point(18, 594);
            this.tbCertPath.Size = new System.Drawing.Size(439, 20);
            this.tbCertPath.Visible = false;
            // 
            // tbWebServerURL
            // 
            this.tbWebServerURL.Location = new System.Drawing.Point(20, 98);
            // 
            // label4
            // 
            this.label4.Enabled = false;
            this.label4.Location = new System.Drawing.Point(21, 577);
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.Text = "Раздел:";
            this.label4.Visible = false;
            // 
            // gbEMail
            // 
            this.gbEMail.Controls.Add(this.cbSendMails);
            this.gbEMail.Controls.Add(this.tbReceiverAddresses);
            this.gbEMail.Controls.Add(this.label2);
            this.gbEMail.Controls.Add(this.btSenderPassword);
            this.gbEMail.Controls.Add(this.udPort);
            this.gbEMail.Controls.Add(this.tbMailSender);
            this.gbEMail.Controls.Add(this.tbSenderPassword);
            this.gbEMail.Controls.Add(this.tbSmtpHost);
            this.gbEMail.Controls.Add(this.label9);
            this.gbEMail.Controls.Add(this.label8);
            this.gbEMail.Controls.Add(this.label6);
            this.gbEMail.Controls.Add(this.label3);
            this.gbEMail.Location = new System.Drawing.Point(20, 257);
            this.gbEMail.Name = "gbEMail";
            this.gbEMail.Size = new System.Drawing.Size(504, 165);
            this.gbEMail.TabIndex = 66;
            this.gbEMail.TabStop = false;
            // 
            // cbSendMails
            // 
            this.cbSendMails.AutoSize = true;
            this.cbSendMails.Location = new System.Drawing.Point(11, -1);
            this.cbSendMails.Name = "cbSendMails";
            this.cbSendMails.Size = new System.Drawing.Size(322, 17);
            this.cbSendMails.TabIndex = 91;
            this.cbSendMails.Text = "Рассылать уведомления об обмене по электронной почте";
            this.cbSendMails.UseVisualStyleBackColor = true;
            this.cbSendMails.CheckedChanged += new System.EventHandler(this.cbSendMails_CheckedChanged);
            // 
            // tbReceiverAddresses
            // 
            this.tbReceiverAddresses.Location = new System.Drawing.Point(11, 126);
            this.tbReceiverAddresses.Name = "tbReceiverAddresses";
            this.tbReceiverAddresses.Size = new System.Drawing.Size(480, 20);
            this.tbReceiverAddresses.TabIndex = 90;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(247, 13);
            this.label2.TabIndex = 74;
            this.label2.Text = "Адреса получателей через \";\" (точку с запятой)";
            // 
            // btSenderPassword
            // 
            this.btSenderPassword.Image = global::QuasaNex.Properties.Resources.Show_16x16;
            this.btSenderPassword.Location = new System.Drawing.Point(457, 78);
            this.btSenderPassword.Name = "btSenderPassword";
            this.btSenderPassword.Size = new System.Drawing.Size(36, 23);
            this.btSenderPassword.TabIndex = 80;
            this.btSenderPassword.UseVisualStyleBackColor = true;
            this.btSenderPassword.Click += new System.EventHandler(this.btSenderPassword_Click);
            // 
            // udPort
            // 
            this.udPort.Location = new System.Drawing.Point(274, 39);
            this.udPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.udPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udPort.Name = "udPort";
            this.udPort.Size = new System.Drawing.Size(65, 20);
            this.udPort.TabIndex = 72;
            this.udPort.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // tbMailSender
            // 
            this.tbMailSender.Location = new System.Drawing.Point(11, 80);
            this.tbMailSender.Name = "tbMailSender";
            this.tbMailSender.Size = new System.Drawing.Size(250, 20);
            this.tbMailSender.TabIndex = 75;
            // 
            // tbSenderPassword
            // 
            this.tbSenderPassword.Location = new System.Drawing.Point(274, 80);
            this.tbSenderPassword.Name = "tbSenderPassword";
            this.tbSenderPassword.PasswordChar = '*';
            this.tbSenderPassword.Size = new System.Drawing.Size(174, 20);
            this.tbSenderPassword.TabIndex = 78;
            // 
            // tbSmtpHost
            // 
            this.tbSmtpHost.Location = new System.Drawing.Point(11, 39);
            this.tbSmtpHost.Name = "tbSmtpHost";
            this.tbSmtpHost.Size = new System.Drawing.Size(250, 20);
            this.tbSmtpHost.TabIndex = 68;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(273, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Пароль отправителя";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Отправитель";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(271, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Порт";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "SMTP-сервер";
            // 
            // gbNomen
            // 
            this.gbNomen.Controls.Add(this.label11);
            this.gbNomen.Controls.Add(this.tbNdRazder);
            this.gbNomen.Controls.Add(this.label10);
            this.gbNomen.Controls.Add(this.tbNdName);
            this.gbNomen.Controls.Add(this.button1);
            this.gbNomen.Location = new System.Drawing.Point(18, 178);
            this.gbNomen.Name = "gbNomen";
            this.gbNomen.Size = new System.Drawing.Size(506, 68);
            this.gbNomen.TabIndex = 69;
            this.gbNomen.TabStop = false;
            this.gbNomen.Text = "Номенклаьура дел";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(20, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 85;
            this.label11.Text = "Индекс:";
            // 
            // tbNdRazder
            // 
            this.tbNdRazder.Location = new System.Drawing.Point(16, 38);
            this.tbNdRazder.Name = "tbNdRazder";
            this.tbNdRazder.ReadOnly = true;
            this.tbNdRazder.Size = new System.Drawing.Size(71, 20);
            this.tbNdRazder.TabIndex = 84;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(118, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(86, 13);
            this.label10.TabIndex = 83;
            this.label10.Text = "Наименование:";
            // 
            // tbNdName
            // 
            this.tbNdName.Location = new System.Drawing.Point(112, 38);
            this.tbNdName.Name = "tbNdName";
            this.tbNdName.ReadOnly = true;
            this.tbNdName.Size = new System.Drawing.Size(327, 20);
            this.tbNdName.TabIndex = 82;
            // 
            // button1
            // 
            this.button1.Image = global::QuasaNex.Properties.Resources.Find_16x16;
            this.button1.Location = new System.Drawing.Point(452, 36);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(36, 23);
            this.button1.TabIndex = 81;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CabinetCbLoginParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.gbNomen);
            this.Controls.Add(this.gbEMail);
            this.Name = "CabinetCbLoginParams";
            this.Size = new System.Drawing.Size(573, 439);
            this.Load += new System.EventHandler(this.CabinetCbLoginParams_Load);
            this.Controls.SetChildIndex(this.btShowPassword, 0);
            this.Controls.SetChildIndex(this.cbPassvordSave, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.tbWebServerURL, 0);
            this.Controls.SetChildIndex(this.tbCertPath, 0);
            this.Controls.SetChildIndex(this.tbLogin, 0);
            this.Controls.SetChildIndex(this.tbPassword, 0);
            this.Controls.SetChildIndex(this.btCert, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.tbOrgName, 0);
            this.Controls.SetChildIndex(this.cbExchangeProhibited, 0);
            this.Controls.SetChildIndex(this.btOrgName, 0);
            this.Controls.SetChildIndex(this.gbEMail, 0);
            this.Controls.SetChildIndex(this.gbNomen, 0);
            this.gbEMail.ResumeLayout(false);
            this.gbEMail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).EndInit();
            this.gbNomen.ResumeLayout(false);
            this.gbNomen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.GroupBox gbEMail;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown udPort;
        private System.Windows.Forms.TextBox tbMailSender;
        private System.Windows.Forms.TextBox tbSenderPassword;
        private System.Windows.Forms.TextBox tbSmtpHost;
        private System.Windows.Forms.Button btSenderPassword;
        private System.Windows.Forms.TextBox tbReceiverAddresses;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbSendMails;
        private System.Windows.Forms.GroupBox gbNomen;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbNdRazder;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbNdName;
        private System.Windows.Forms.Button button1;
    }
}
