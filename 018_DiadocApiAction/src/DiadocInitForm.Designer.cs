namespace DiadocApiAction
{
    partial class DiadocInitForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonCert = new System.Windows.Forms.Button();
            this.labelDiadocKeyBanner = new System.Windows.Forms.Label();
            this.comboBoxProfile = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(158, 254);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 30);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(69, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(278, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Выберите способ авторизации в Диадок";
            // 
            // buttonLogin
            // 
            this.buttonLogin.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLogin.Image = global::DiadocApiAction.Properties.Resources.secure_32;
            this.buttonLogin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLogin.Location = new System.Drawing.Point(120, 98);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(177, 48);
            this.buttonLogin.TabIndex = 1;
            this.buttonLogin.Text = "Вход по логину и паролю";
            this.buttonLogin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonLogin.UseVisualStyleBackColor = false;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // buttonCert
            // 
            this.buttonCert.BackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonCert.Image = global::DiadocApiAction.Properties.Resources.certificate_32;
            this.buttonCert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCert.Location = new System.Drawing.Point(120, 38);
            this.buttonCert.Name = "buttonCert";
            this.buttonCert.Size = new System.Drawing.Size(177, 48);
            this.buttonCert.TabIndex = 0;
            this.buttonCert.Text = "Вход по сертификату      ";
            this.buttonCert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCert.UseVisualStyleBackColor = false;
            this.buttonCert.Click += new System.EventHandler(this.buttonCert_ClickAsync);
            // 
            // labelDiadocKeyBanner
            // 
            this.labelDiadocKeyBanner.Location = new System.Drawing.Point(71, 161);
            this.labelDiadocKeyBanner.Name = "labelDiadocKeyBanner";
            this.labelDiadocKeyBanner.Padding = new System.Windows.Forms.Padding(3);
            this.labelDiadocKeyBanner.Size = new System.Drawing.Size(275, 51);
            this.labelDiadocKeyBanner.TabIndex = 10;
            this.labelDiadocKeyBanner.Text = "Для входа по логину и паролю необходимо выбрать организацию с подходящим ключом доступа к Диадок API.\r\n\r\n";
            this.labelDiadocKeyBanner.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxProfile
            // 
            this.comboBoxProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProfile.FormattingEnabled = true;
            this.comboBoxProfile.Location = new System.Drawing.Point(71, 221);
            this.comboBoxProfile.Name = "comboBoxProfile";
            this.comboBoxProfile.Size = new System.Drawing.Size(275, 21);
            this.comboBoxProfile.TabIndex = 9;
            this.comboBoxProfile.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfile_SelectedIndexChanged);
            this.comboBoxProfile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxProfile_KeyPress);
            // 
            // DiadocInitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 309);
            this.Controls.Add(this.labelDiadocKeyBanner);
            this.Controls.Add(this.comboBoxProfile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.buttonCert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiadocInitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Подключение к Диадок";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCert;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDiadocKeyBanner;
        private System.Windows.Forms.ComboBox comboBoxProfile;
    }
}
