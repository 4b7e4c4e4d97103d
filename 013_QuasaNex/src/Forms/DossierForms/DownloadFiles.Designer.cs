namespace QuasaNex.Forms.DossierForms
{
    partial class DownloadFiles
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelProgress = new System.Windows.Forms.Label();
            this.buttonAction = new System.Windows.Forms.Button();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDirectory = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonNotree = new System.Windows.Forms.RadioButton();
            this.radioButtonTree = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelProgress);
            this.panel1.Controls.Add(this.buttonAction);
            this.panel1.Controls.Add(this.buttonFolder);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBoxDirectory);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(665, 126);
            this.panel1.TabIndex = 1;
            // 
            // labelProgress
            // 
            this.labelProgress.Location = new System.Drawing.Point(13, 69);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(447, 44);
            this.labelProgress.TabIndex = 4;
            // 
            // buttonAction
            // 
            this.buttonAction.BackColor = System.Drawing.Color.Moccasin;
            this.buttonAction.Enabled = false;
            this.buttonAction.Location = new System.Drawing.Point(572, 32);
            this.buttonAction.Name = "buttonAction";
            this.buttonAction.Size = new System.Drawing.Size(75, 50);
            this.buttonAction.TabIndex = 3;
            this.buttonAction.Text = "Выгрузить";
            this.buttonAction.UseVisualStyleBackColor = false;
            this.buttonAction.Click += new System.EventHandler(this.ButtonAction_Click);
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(476, 59);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(75, 23);
            this.buttonFolder.TabIndex = 2;
            this.buttonFolder.Text = "Выбрать";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Директория выгрузки";
            // 
            // textBoxDirectory
            // 
            this.textBoxDirectory.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDirectory.Location = new System.Drawing.Point(12, 32);
            this.textBoxDirectory.Name = "textBoxDirectory";
            this.textBoxDirectory.ReadOnly = true;
            this.textBoxDirectory.Size = new System.Drawing.Size(539, 20);
            this.textBoxDirectory.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 126);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(665, 73);
            this.panel4.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonNotree);
            this.panel3.Controls.Add(this.radioButtonTree);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(370, 73);
            this.panel3.TabIndex = 4;
            // 
            // radioButtonNotree
            // 
            this.radioButtonNotree.AutoSize = true;
            this.radioButtonNotree.Location = new System.Drawing.Point(12, 41);
            this.radioButtonNotree.Name = "radioButtonNotree";
            this.radioButtonNotree.Size = new System.Drawing.Size(128, 17);
            this.radioButtonNotree.TabIndex = 2;
            this.radioButtonNotree.Text = "Выгружать списком";
            this.radioButtonNotree.UseVisualStyleBackColor = true;
            // 
            // radioButtonTree
            // 
            this.radioButtonTree.AutoSize = true;
            this.radioButtonTree.Checked = true;
            this.radioButtonTree.Location = new System.Drawing.Point(12, 13);
            this.radioButtonTree.Name = "radioButtonTree";
            this.radioButtonTree.Size = new System.Drawing.Size(340, 17);
            this.radioButtonTree.TabIndex = 1;
            this.radioButtonTree.TabStop = true;
            this.radioButtonTree.Text = "Выгружать с сохранениепм внутренней структуры портфеля";
            this.radioButtonTree.UseVisualStyleBackColor = true;
            // 
            // DownloadFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 199);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadFiles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Выгрузка файлов относящихся к документу";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioButtonNotree;
        private System.Windows.Forms.RadioButton radioButtonTree;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Button buttonAction;
        private System.Windows.Forms.Button buttonFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxDirectory;
    }
}
