namespace QuasaNex.Forms.Cabinet_CB
{
    partial class CabinetCbLoginParams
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
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.tbFiles = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btFolder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btCert
            // 
            this.btCert.Enabled = false;
            this.btCert.Location = new System.Drawing.Point(477, 256);
            this.btCert.Visible = false;
            // 
            // tbCertPath
            // 
            this.tbCertPath.Location = new System.Drawing.Point(18, 258);
            this.tbCertPath.Visible = false;
            // 
            // tbWebServerURL
            // 
            this.tbWebServerURL.Location = new System.Drawing.Point(20, 98);
            // 
            // label4
            // 
            this.label4.Enabled = false;
            this.label4.Location = new System.Drawing.Point(15, 242);
            this.label4.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 181);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(146, 13);
            this.label2.TabIndex = 62;
            this.label2.Text = "Файлы выгружать в папку:";
            // 
            // tbFiles
            // 
            this.tbFiles.Location = new System.Drawing.Point(18, 201);
            this.tbFiles.Name = "tbFiles";
            this.tbFiles.ReadOnly = true;
            this.tbFiles.Size = new System.Drawing.Size(453, 20);
            this.tbFiles.TabIndex = 63;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // btFolder
            // 
            this.btFolder.Image = global::QuasaNex.Properties.Resources.Article_16x16;
            this.btFolder.Location = new System.Drawing.Point(478, 199);
            this.btFolder.Name = "btFolder";
            this.btFolder.Size = new System.Drawing.Size(36, 23);
            this.btFolder.TabIndex = 65;
            this.btFolder.UseVisualStyleBackColor = true;
            this.btFolder.Click += new System.EventHandler(this.btFolder_Click);
            // 
            // CabinetCbLoginParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.btFolder);
            this.Controls.Add(this.tbFiles);
            this.Controls.Add(this.label2);
            this.Name = "CabinetCbLoginParams";
            this.Load += new System.EventHandler(this.CabinetCbLoginParams_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.tbWebServerURL, 0);
            this.Controls.SetChildIndex(this.tbCertPath, 0);
            this.Controls.SetChildIndex(this.tbLogin, 0);
            this.Controls.SetChildIndex(this.tbPassword, 0);
            this.Controls.SetChildIndex(this.btCert, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.tbOrgName, 0);
            this.Controls.SetChildIndex(this.cbExchangeProhibited, 0);
            this.Controls.SetChildIndex(this.btOrgName, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.tbFiles, 0);
            this.Controls.SetChildIndex(this.btFolder, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
