namespace QuasaNex.Upload
{
    partial class UploadOptionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxFullData = new System.Windows.Forms.CheckBox();
            this.checkBoxZip = new System.Windows.Forms.CheckBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxNativeSign = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxFullData
            // 
            this.checkBoxFullData.AutoSize = true;
            this.checkBoxFullData.Location = new System.Drawing.Point(13, 32);
            this.checkBoxFullData.Name = "checkBoxFullData";
            this.checkBoxFullData.Size = new System.Drawing.Size(505, 17);
            this.checkBoxFullData.TabIndex = 0;
            this.checkBoxFullData.Text = "Расширенный набор метаданных для документов из Диадок (требует подключения к Диад" +
    "ок)";
            this.checkBoxFullData.UseVisualStyleBackColor = true;
            // 
            // checkBoxZip
            // 
            this.checkBoxZip.AutoSize = true;
            this.checkBoxZip.Location = new System.Drawing.Point(13, 56);
            this.checkBoxZip.Name = "checkBoxZip";
            this.checkBoxZip.Size = new System.Drawing.Size(250, 17);
            this.checkBoxZip.TabIndex = 1;
            this.checkBoxZip.Text = "Помещать документ в контейнер (zip архив)";
            this.checkBoxZip.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(360, 136);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 3;
            this.buttonApply.Text = "Выполнить";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(441, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxNativeSign
            // 
            this.checkBoxNativeSign.AutoSize = true;
            this.checkBoxNativeSign.Location = new System.Drawing.Point(13, 80);
            this.checkBoxNativeSign.Name = "checkBoxNativeSign";
            this.checkBoxNativeSign.Size = new System.Drawing.Size(375, 17);
            this.checkBoxNativeSign.TabIndex = 2;
            this.checkBoxNativeSign.Text = "Выгружать файл первичной электронной подписи до ее обогащения";
            this.checkBoxNativeSign.UseVisualStyleBackColor = true;
            // 
            // UploadOptionForm
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(528, 171);
            this.Controls.Add(this.checkBoxNativeSign);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.checkBoxZip);
            this.Controls.Add(this.checkBoxFullData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadOptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Выгрузка файлов документов на диск";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxFullData;
        private System.Windows.Forms.CheckBox checkBoxZip;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxNativeSign;
    }
}
