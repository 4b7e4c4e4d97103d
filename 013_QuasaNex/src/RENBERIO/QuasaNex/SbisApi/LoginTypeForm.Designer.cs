namespace RENBERIO.QuasaNex.SbisApi
{
    partial class LoginTypeForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.btnAuthByLogin = new System.Windows.Forms.Button();
            this.btnAuthByCert = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(33, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(345, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "Выберите способ авторизации в СБИС (Saby Docs)";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(149, 203);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 25);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // btnAuthByLogin
            // 
            this.btnAuthByLogin.BackColor = System.Drawing.SystemColors.Control;
            this.btnAuthByLogin.Image = global::QuasaNex.Properties.Resources.secure_32;
            this.btnAuthByLogin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAuthByLogin.Location = new System.Drawing.Point(113, 126);
            this.btnAuthByLogin.Name = "btnAuthByLogin";
            this.btnAuthByLogin.Size = new System.Drawing.Size(177, 48);
            this.btnAuthByLogin.TabIndex = 6;
            this.btnAuthByLogin.Text = "Вход по логину и паролю";
            this.btnAuthByLogin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAuthByLogin.UseVisualStyleBackColor = false;
            this.btnAuthByLogin.Click += new System.EventHandler(this.btnAuthByLogin_Click);
            // 
            // btnAuthByCert
            // 
            this.btnAuthByCert.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnAuthByCert.Image = global::QuasaNex.Properties.Resources.certificate_32;
            this.btnAuthByCert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAuthByCert.Location = new System.Drawing.Point(113, 54);
            this.btnAuthByCert.Name = "btnAuthByCert";
            this.btnAuthByCert.Size = new System.Drawing.Size(177, 48);
            this.btnAuthByCert.TabIndex = 5;
            this.btnAuthByCert.Text = "Вход по сертификату      ";
            this.btnAuthByCert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAuthByCert.UseVisualStyleBackColor = false;
            this.btnAuthByCert.Click += new System.EventHandler(this.btnAuthByCert_ClickAsync);
            // 
            // LoginTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 245);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.btnAuthByLogin);
            this.Controls.Add(this.btnAuthByCert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginTypeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Подключение к СБИС (Saby Docs)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button btnAuthByLogin;
        private System.Windows.Forms.Button btnAuthByCert;
    }
}
