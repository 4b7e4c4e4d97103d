namespace QuasaNex.Forms.DossierForms {
    partial class FnsLoad {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonFolder;
        private System.Windows.Forms.TextBox textBoxFolderPath;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.CheckBox checkBoxSubDir;
        private System.Windows.Forms.Button buttonLoadDisk;
        private System.Windows.Forms.TextBox textBoxLoadInfo;

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FnsLoad));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.textBoxFolderPath = new System.Windows.Forms.TextBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.checkBoxSubDir = new System.Windows.Forms.CheckBox();
            this.buttonLoadDisk = new System.Windows.Forms.Button();
            this.textBoxLoadInfo = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonFolder);
            this.groupBox1.Controls.Add(this.textBoxFolderPath);
            this.groupBox1.Controls.Add(this.labelInfo);
            this.groupBox1.Controls.Add(this.checkBoxSubDir);
            this.groupBox1.Controls.Add(this.buttonLoadDisk);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(664, 105);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Файлы из папок";
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(6, 45);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(129, 23);
            this.buttonFolder.TabIndex = 5;
            this.buttonFolder.Text = "Выбрать папку";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // textBoxFolderPath
            // 
            this.textBoxFolderPath.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFolderPath.Location = new System.Drawing.Point(6, 19);
            this.textBoxFolderPath.Name = "textBoxFolderPath";
            this.textBoxFolderPath.ReadOnly = true;
            this.textBoxFolderPath.Size = new System.Drawing.Size(543, 20);
            this.textBoxFolderPath.TabIndex = 4;
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(167, 50);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(382, 52);
            this.labelInfo.TabIndex = 3;
            this.labelInfo.Text = "555";
            // 
            // checkBoxSubDir
            // 
            this.checkBoxSubDir.AutoSize = true;
            this.checkBoxSubDir.Location = new System.Drawing.Point(6, 73);
            this.checkBoxSubDir.Name = "checkBoxSubDir";
            this.checkBoxSubDir.Size = new System.Drawing.Size(146, 17);
            this.checkBoxSubDir.TabIndex = 2;
            this.checkBoxSubDir.Text = "Загружать из подпапок";
            this.checkBoxSubDir.UseVisualStyleBackColor = true;
            this.checkBoxSubDir.CheckedChanged += new System.EventHandler(this.checkBoxSubDir_CheckedChanged);
            // 
            // buttonLoadDisk
            // 
            this.buttonLoadDisk.BackColor = System.Drawing.Color.Moccasin;
            this.buttonLoadDisk.Location = new System.Drawing.Point(571, 19);
            this.buttonLoadDisk.Name = "buttonLoadDisk";
            this.buttonLoadDisk.Size = new System.Drawing.Size(81, 44);
            this.buttonLoadDisk.TabIndex = 1;
            this.buttonLoadDisk.Text = "Загрузить";
            this.buttonLoadDisk.UseVisualStyleBackColor = false;
            this.buttonLoadDisk.Click += new System.EventHandler(this.ButtonLoadDisk_Click);
            // 
            // textBoxLoadInfo
            // 
            this.textBoxLoadInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxLoadInfo.Location = new System.Drawing.Point(6, 111);
            this.textBoxLoadInfo.Multiline = true;
            this.textBoxLoadInfo.Name = "textBoxLoadInfo";
            this.textBoxLoadInfo.ReadOnly = true;
            this.textBoxLoadInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLoadInfo.Size = new System.Drawing.Size(646, 88);
            this.textBoxLoadInfo.TabIndex = 3;
            // 
            // FnsLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 211);
            this.Controls.Add(this.textBoxLoadInfo);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FnsLoad";
            this.ShowInTaskbar = false;
            this.Text = "Загрузка документов налоговой отчетности";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
