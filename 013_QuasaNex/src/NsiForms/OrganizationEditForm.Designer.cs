namespace QuasaNex.NsiForms
{
  partial class OrganizationEditForm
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationEditForm));
      this.panel1 = new System.Windows.Forms.Panel();
      this.buttonOwner = new System.Windows.Forms.Button();
      this.labelsMyOrg = new System.Windows.Forms.Label();
      this.buttonLoadEgrul = new System.Windows.Forms.Button();
      this.labelInfo = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.textBoxOgrn = new System.Windows.Forms.TextBox();
      this.textBoxKpp = new System.Windows.Forms.TextBox();
      this.textBoxInn = new System.Windows.Forms.TextBox();
      this.textBoxShortName = new System.Windows.Forms.TextBox();
      this.textBoxFullName = new System.Windows.Forms.TextBox();
      this.checkBoxMaster = new System.Windows.Forms.CheckBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonApply = new System.Windows.Forms.Button();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.toolTipAll = new System.Windows.Forms.ToolTip(this.components);
      this.checkBoxTin = new System.Windows.Forms.CheckBox();
      this.subjectRowBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.subjectRowBindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.checkBoxTin);
      this.panel1.Controls.Add(this.buttonOwner);
      this.panel1.Controls.Add(this.labelsMyOrg);
      this.panel1.Controls.Add(this.buttonLoadEgrul);
      this.panel1.Controls.Add(this.labelInfo);
      this.panel1.Controls.Add(this.label5);
      this.panel1.Controls.Add(this.label4);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.textBoxOgrn);
      this.panel1.Controls.Add(this.textBoxKpp);
      this.panel1.Controls.Add(this.textBoxInn);
      this.panel1.Controls.Add(this.textBoxShortName);
      this.panel1.Controls.Add(this.textBoxFullName);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(726, 222);
      this.panel1.TabIndex = 0;
      // 
      // buttonOwner
      // 
      this.buttonOwner.Image = global::QuasaNex.Properties.Resources.MoveDown_16x16;
      this.buttonOwner.Location = new System.Drawing.Point(680, 71);
      this.buttonOwner.Name = "buttonOwner";
      this.buttonOwner.Size = new System.Drawing.Size(34, 23);
      this.buttonOwner.TabIndex = 7;
      this.buttonOwner.UseVisualStyleBackColor = true;
      this.buttonOwner.Click += new System.EventHandler(this.buttonOwner_Click);
      // 
      // labelsMyOrg
      // 
      this.labelsMyOrg.Image = global::QuasaNex.Properties.Resources.Factory32x32;
      this.labelsMyOrg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelsMyOrg.Location = new System.Drawing.Point(12, 5);
      this.labelsMyOrg.Name = "labelsMyOrg";
      this.labelsMyOrg.Size = new System.Drawing.Size(138, 33);
      this.labelsMyOrg.TabIndex = 11;
      this.labelsMyOrg.Text = "Моя организация";
      this.labelsMyOrg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // buttonLoadEgrul
      // 
      this.buttonLoadEgrul.Enabled = false;
      this.buttonLoadEgrul.Location = new System.Drawing.Point(602, 12);
      this.buttonLoadEgrul.Name = "buttonLoadEgrul";
      this.buttonLoadEgrul.Size = new System.Drawing.Size(112, 53);
      this.buttonLoadEgrul.TabIndex = 5;
      this.buttonLoadEgrul.Text = "Заполнить сведениями из ЕГРЮЛ";
      this.buttonLoadEgrul.UseVisualStyleBackColor = true;
      this.buttonLoadEgrul.Click += new System.EventHandler(this.buttonLoadEgrul_Click);
      // 
      // labelInfo
      // 
      this.labelInfo.AutoSize = true;
      this.labelInfo.Location = new System.Drawing.Point(12, 148);
      this.labelInfo.Name = "labelInfo";
      this.labelInfo.Size = new System.Drawing.Size(0, 13);
      this.labelInfo.TabIndex = 10;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(134, 67);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(69, 13);
      this.label5.TabIndex = 9;
      this.label5.Text = "ОГРН(ИП)";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(168, 41);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(35, 13);
      this.label4.TabIndex = 8;
      this.label4.Text = "КПП";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(168, 15);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(35, 13);
      this.label3.TabIndex = 7;
      this.label3.Text = "ИНН";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(54, 128);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(149, 17);
      this.label2.TabIndex = 6;
      this.label2.Text = "Краткое наименование";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(37, 99);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(166, 22);
      this.label1.TabIndex = 5;
      this.label1.Text = "Полное наименование";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // textBoxOgrn
      // 
      this.textBoxOgrn.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subjectRowBindingSource, "Ogrn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.textBoxOgrn.Location = new System.Drawing.Point(209, 64);
      this.textBoxOgrn.MaxLength = 15;
      this.textBoxOgrn.Name = "textBoxOgrn";
      this.textBoxOgrn.Size = new System.Drawing.Size(100, 20);
      this.textBoxOgrn.TabIndex = 2;
      this.textBoxOgrn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInn_KeyPress);
      this.textBoxOgrn.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxes_Validating);
      this.textBoxOgrn.Validated += new System.EventHandler(this.textBoxes_Validated);
      // 
      // textBoxKpp
      // 
      this.textBoxKpp.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subjectRowBindingSource, "Kpp", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.textBoxKpp.Location = new System.Drawing.Point(209, 38);
      this.textBoxKpp.MaxLength = 9;
      this.textBoxKpp.Name = "textBoxKpp";
      this.textBoxKpp.Size = new System.Drawing.Size(100, 20);
      this.textBoxKpp.TabIndex = 1;
      this.textBoxKpp.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxes_Validating);
      this.textBoxKpp.Validated += new System.EventHandler(this.textBoxes_Validated);
      // 
      // textBoxInn
      // 
      this.textBoxInn.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subjectRowBindingSource, "Inn", true));
      this.textBoxInn.Location = new System.Drawing.Point(209, 12);
      this.textBoxInn.MaxLength = 50;
      this.textBoxInn.Name = "textBoxInn";
      this.textBoxInn.Size = new System.Drawing.Size(100, 20);
      this.textBoxInn.TabIndex = 0;
      this.textBoxInn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInn_KeyPress);
      this.textBoxInn.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxes_Validating);
      this.textBoxInn.Validated += new System.EventHandler(this.textBoxes_Validated);
      // 
      // textBoxShortName
      // 
      this.textBoxShortName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subjectRowBindingSource, "ShortName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.textBoxShortName.Location = new System.Drawing.Point(209, 127);
      this.textBoxShortName.Name = "textBoxShortName";
      this.textBoxShortName.Size = new System.Drawing.Size(505, 20);
      this.textBoxShortName.TabIndex = 4;
      // 
      // textBoxFullName
      // 
      this.textBoxFullName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subjectRowBindingSource, "FullName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.textBoxFullName.Location = new System.Drawing.Point(209, 101);
      this.textBoxFullName.Name = "textBoxFullName";
      this.textBoxFullName.Size = new System.Drawing.Size(505, 20);
      this.textBoxFullName.TabIndex = 3;
      this.textBoxFullName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxes_Validating);
      this.textBoxFullName.Validated += new System.EventHandler(this.textBoxes_Validated);
      // 
      // checkBoxMaster
      // 
      this.checkBoxMaster.AutoSize = true;
      this.checkBoxMaster.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.subjectRowBindingSource, "Master", true));
      this.checkBoxMaster.Location = new System.Drawing.Point(185, 8);
      this.checkBoxMaster.Name = "checkBoxMaster";
      this.checkBoxMaster.Size = new System.Drawing.Size(138, 17);
      this.checkBoxMaster.TabIndex = 6;
      this.checkBoxMaster.Text = "Владелец документов";
      this.checkBoxMaster.UseVisualStyleBackColor = true;
      this.checkBoxMaster.Visible = false;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.buttonCancel);
      this.panel2.Controls.Add(this.checkBoxMaster);
      this.panel2.Controls.Add(this.buttonApply);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel2.Location = new System.Drawing.Point(0, 182);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(726, 40);
      this.panel2.TabIndex = 1;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(639, 8);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 1;
      this.buttonCancel.Text = "Отмена";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // buttonApply
      // 
      this.buttonApply.Location = new System.Drawing.Point(558, 8);
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.Size = new System.Drawing.Size(75, 23);
      this.buttonApply.TabIndex = 0;
      this.buttonApply.Text = "Сохранить";
      this.buttonApply.UseVisualStyleBackColor = true;
      this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
      // 
      // errorProvider1
      // 
      this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.errorProvider1.ContainerControl = this;
      // 
      // checkBoxTin
      // 
      this.checkBoxTin.AutoSize = true;
      this.checkBoxTin.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.subjectRowBindingSource, "ForeignTin", true));
      this.checkBoxTin.Location = new System.Drawing.Point(328, 15);
      this.checkBoxTin.Name = "checkBoxTin";
      this.checkBoxTin.Size = new System.Drawing.Size(253, 17);
      this.checkBoxTin.TabIndex = 12;
      this.checkBoxTin.Text = "Использовать TIN иностранной юрисдикции";
      this.checkBoxTin.UseVisualStyleBackColor = true;
      this.checkBoxTin.CheckedChanged += new System.EventHandler(this.checkBoxTin_CheckedChanged);
      // 
      // subjectRowBindingSource
      // 
      this.subjectRowBindingSource.DataSource = typeof(QuasaNex.Domain.Items.Subject.SubjectRow);
      this.subjectRowBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.subjectRowBindingSource_ListChanged);
      // 
      // OrganizationEditForm
      // 
      this.AcceptButton = this.buttonApply;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(726, 222);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OrganizationEditForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Новая организация";
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.subjectRowBindingSource)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxOgrn;
    private System.Windows.Forms.TextBox textBoxKpp;
    private System.Windows.Forms.TextBox textBoxInn;
    private System.Windows.Forms.TextBox textBoxShortName;
    private System.Windows.Forms.TextBox textBoxFullName;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.Label labelInfo;
    private System.Windows.Forms.BindingSource subjectRowBindingSource;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.CheckBox checkBoxMaster;
    private System.Windows.Forms.Button buttonLoadEgrul;
    private System.Windows.Forms.Label labelsMyOrg;
    private System.Windows.Forms.Button buttonOwner;
    private System.Windows.Forms.ToolTip toolTipAll;
    private System.Windows.Forms.CheckBox checkBoxTin;
  }
}
