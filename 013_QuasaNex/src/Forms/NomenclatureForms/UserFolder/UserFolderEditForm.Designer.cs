namespace QuasaNex.Forms.NomenclatureForms.UserFolder
{
    partial class UserFolderEditForm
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFolderName = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxUserCommon = new System.Windows.Forms.CheckBox();
            this.groupBoxGroups = new System.Windows.Forms.GroupBox();
            this.radioButtonMix = new System.Windows.Forms.RadioButton();
            this.radioButtonMonth = new System.Windows.Forms.RadioButton();
            this.radioButtonQuarter = new System.Windows.Forms.RadioButton();
            this.checkBoxGroupEnable = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonAppend = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.tabControlFolder = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.tabPageUsers = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.treeViewWildUsers = new System.Windows.Forms.TreeView();
            this.label4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeViewDomesticUsers = new System.Windows.Forms.TreeView();
            this.label3 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labelOwner = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxGroups.SuspendLayout();
            this.tabControlFolder.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPageUsers.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование";
            // 
            // tbFolderName
            // 
            this.tbFolderName.Location = new System.Drawing.Point(112, 21);
            this.tbFolderName.MaxLength = 150;
            this.tbFolderName.Name = "tbFolderName";
            this.tbFolderName.Size = new System.Drawing.Size(466, 20);
            this.tbFolderName.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(390, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 25);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Применить";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(496, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(112, 43);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(466, 46);
            this.tbDescription.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Примечание";
            // 
            // checkBoxUserCommon
            // 
            this.checkBoxUserCommon.AutoSize = true;
            this.checkBoxUserCommon.Location = new System.Drawing.Point(112, 103);
            this.checkBoxUserCommon.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxUserCommon.Name = "checkBoxUserCommon";
            this.checkBoxUserCommon.Size = new System.Drawing.Size(376, 17);
            this.checkBoxUserCommon.TabIndex = 2;
            this.checkBoxUserCommon.Text = "Доступ только для создателя папки и назначенным им сотрудников";
            this.checkBoxUserCommon.UseVisualStyleBackColor = true;
            this.checkBoxUserCommon.CheckedChanged += new System.EventHandler(this.checkBoxUserCommon_CheckedChanged);
            // 
            // groupBoxGroups
            // 
            this.groupBoxGroups.Controls.Add(this.radioButtonMix);
            this.groupBoxGroups.Controls.Add(this.radioButtonMonth);
            this.groupBoxGroups.Controls.Add(this.radioButtonQuarter);
            this.groupBoxGroups.Controls.Add(this.checkBoxGroupEnable);
            this.groupBoxGroups.Location = new System.Drawing.Point(112, 138);
            this.groupBoxGroups.Name = "groupBoxGroups";
            this.groupBoxGroups.Size = new System.Drawing.Size(466, 131);
            this.groupBoxGroups.TabIndex = 10;
            this.groupBoxGroups.TabStop = false;
            this.groupBoxGroups.Text = "Группа папок внутри текущей";
            // 
            // radioButtonMix
            // 
            this.radioButtonMix.AutoSize = true;
            this.radioButtonMix.Location = new System.Drawing.Point(23, 89);
            this.radioButtonMix.Name = "radioButtonMix";
            this.radioButtonMix.Size = new System.Drawing.Size(134, 17);
            this.radioButtonMix.TabIndex = 3;
            this.radioButtonMix.TabStop = true;
            this.radioButtonMix.Text = "Совмещенная группа";
            this.radioButtonMix.UseVisualStyleBackColor = true;
            // 
            // radioButtonMonth
            // 
            this.radioButtonMonth.AutoSize = true;
            this.radioButtonMonth.Location = new System.Drawing.Point(23, 66);
            this.radioButtonMonth.Name = "radioButtonMonth";
            this.radioButtonMonth.Size = new System.Drawing.Size(88, 17);
            this.radioButtonMonth.TabIndex = 2;
            this.radioButtonMonth.TabStop = true;
            this.radioButtonMonth.Text = "По месяцам";
            this.radioButtonMonth.UseVisualStyleBackColor = true;
            // 
            // radioButtonQuarter
            // 
            this.radioButtonQuarter.AutoSize = true;
            this.radioButtonQuarter.Checked = true;
            this.radioButtonQuarter.Location = new System.Drawing.Point(23, 43);
            this.radioButtonQuarter.Name = "radioButtonQuarter";
            this.radioButtonQuarter.Size = new System.Drawing.Size(97, 17);
            this.radioButtonQuarter.TabIndex = 1;
            this.radioButtonQuarter.TabStop = true;
            this.radioButtonQuarter.Text = "По кварталам";
            this.radioButtonQuarter.UseVisualStyleBackColor = true;
            // 
            // checkBoxGroupEnable
            // 
            this.checkBoxGroupEnable.AutoSize = true;
            this.checkBoxGroupEnable.Location = new System.Drawing.Point(7, 20);
            this.checkBoxGroupEnable.Name = "checkBoxGroupEnable";
            this.checkBoxGroupEnable.Size = new System.Drawing.Size(137, 17);
            this.checkBoxGroupEnable.TabIndex = 0;
            this.checkBoxGroupEnable.Text = "Создать группу папок";
            this.checkBoxGroupEnable.UseVisualStyleBackColor = true;
            this.checkBoxGroupEnable.CheckedChanged += new System.EventHandler(this.checkBoxGroupEnable_CheckedChanged);
            // 
            // buttonAppend
            // 
            this.buttonAppend.Location = new System.Drawing.Point(7, 18);
            this.buttonAppend.Name = "buttonAppend";
            this.buttonAppend.Size = new System.Drawing.Size(35, 23);
            this.buttonAppend.TabIndex = 0;
            this.buttonAppend.Text = "<<";
            this.toolTip1.SetToolTip(this.buttonAppend, "Добавить сотрудника в список");
            this.buttonAppend.UseVisualStyleBackColor = true;
            this.buttonAppend.Click += new System.EventHandler(this.buttonAppend_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(7, 56);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(35, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = ">>";
            this.toolTip1.SetToolTip(this.buttonRemove, "Удалить сотрудника из списка");
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // tabControlFolder
            // 
            this.tabControlFolder.Controls.Add(this.tabPageMain);
            this.tabControlFolder.Controls.Add(this.tabPageUsers);
            this.tabControlFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFolder.Location = new System.Drawing.Point(0, 0);
            this.tabControlFolder.Name = "tabControlFolder";
            this.tabControlFolder.SelectedIndex = 0;
            this.tabControlFolder.Size = new System.Drawing.Size(607, 320);
            this.tabControlFolder.TabIndex = 11;
            // 
            // tabPageMain
            // 
            this.tabPageMain.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageMain.Controls.Add(this.tbDescription);
            this.tabPageMain.Controls.Add(this.label1);
            this.tabPageMain.Controls.Add(this.groupBoxGroups);
            this.tabPageMain.Controls.Add(this.tbFolderName);
            this.tabPageMain.Controls.Add(this.checkBoxUserCommon);
            this.tabPageMain.Controls.Add(this.label2);
            this.tabPageMain.Location = new System.Drawing.Point(4, 22);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMain.Size = new System.Drawing.Size(599, 294);
            this.tabPageMain.TabIndex = 0;
            this.tabPageMain.Text = "Пользовательская папка";
            // 
            // tabPageUsers
            // 
            this.tabPageUsers.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageUsers.Controls.Add(this.panel4);
            this.tabPageUsers.Controls.Add(this.panel3);
            this.tabPageUsers.Controls.Add(this.panel2);
            this.tabPageUsers.Controls.Add(this.panel6);
            this.tabPageUsers.Location = new System.Drawing.Point(4, 22);
            this.tabPageUsers.Name = "tabPageUsers";
            this.tabPageUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUsers.Size = new System.Drawing.Size(599, 294);
            this.tabPageUsers.TabIndex = 1;
            this.tabPageUsers.Text = "Сотрудники с доступом к папке";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.treeViewWildUsers);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(321, 44);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(275, 247);
            this.panel4.TabIndex = 2;
            // 
            // treeViewWildUsers
            // 
            this.treeViewWildUsers.CheckBoxes = true;
            this.treeViewWildUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewWildUsers.Location = new System.Drawing.Point(0, 18);
            this.treeViewWildUsers.Name = "treeViewWildUsers";
            this.treeViewWildUsers.ShowLines = false;
            this.treeViewWildUsers.ShowPlusMinus = false;
            this.treeViewWildUsers.Size = new System.Drawing.Size(275, 229);
            this.treeViewWildUsers.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(275, 18);
            this.label4.TabIndex = 2;
            this.label4.Text = "Остальные сотрудники";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonRemove);
            this.panel3.Controls.Add(this.buttonAppend);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(273, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(48, 247);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeViewDomesticUsers);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(3, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 247);
            this.panel2.TabIndex = 0;
            // 
            // treeViewDomesticUsers
            // 
            this.treeViewDomesticUsers.CheckBoxes = true;
            this.treeViewDomesticUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDomesticUsers.Location = new System.Drawing.Point(0, 18);
            this.treeViewDomesticUsers.Name = "treeViewDomesticUsers";
            this.treeViewDomesticUsers.ShowLines = false;
            this.treeViewDomesticUsers.ShowRootLines = false;
            this.treeViewDomesticUsers.Size = new System.Drawing.Size(270, 229);
            this.treeViewDomesticUsers.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(270, 18);
            this.label3.TabIndex = 1;
            this.label3.Text = "Сотрудники с доступом";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.labelOwner);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(3, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(593, 41);
            this.panel6.TabIndex = 3;
            // 
            // labelOwner
            // 
            this.labelOwner.AutoSize = true;
            this.labelOwner.Location = new System.Drawing.Point(14, 16);
            this.labelOwner.Name = "labelOwner";
            this.labelOwner.Size = new System.Drawing.Size(98, 13);
            this.labelOwner.TabIndex = 0;
            this.labelOwner.Text = "Владелец папки - ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 320);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(607, 47);
            this.panel1.TabIndex = 12;
            // 
            // UserFolderEditForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(607, 367);
            this.Controls.Add(this.tabControlFolder);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserFolderEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TagReferenceItemForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TagDocumentRefEditForm_FormClosed);
            this.Load += new System.EventHandler(this.UserFolderEditForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TagDocumentRefEditForm_KeyDown);
            this.groupBoxGroups.ResumeLayout(false);
            this.groupBoxGroups.PerformLayout();
            this.tabControlFolder.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageMain.PerformLayout();
            this.tabPageUsers.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbFolderName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxUserCommon;
        private System.Windows.Forms.GroupBox groupBoxGroups;
        private System.Windows.Forms.RadioButton radioButtonMonth;
        private System.Windows.Forms.RadioButton radioButtonQuarter;
        private System.Windows.Forms.CheckBox checkBoxGroupEnable;
        private System.Windows.Forms.RadioButton radioButtonMix;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabControl tabControlFolder;
        private System.Windows.Forms.TabPage tabPageMain;
        private System.Windows.Forms.TabPage tabPageUsers;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAppend;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label labelOwner;
        private System.Windows.Forms.TreeView treeViewDomesticUsers;
        private System.Windows.Forms.TreeView treeViewWildUsers;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
    }
}
