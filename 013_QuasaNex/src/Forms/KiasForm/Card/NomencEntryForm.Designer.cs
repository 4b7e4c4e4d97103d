namespace QuasaNex.Forms.KiasForm.Card
{
  partial class NomencEntryForm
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
      this.labelTop = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.labelInfo = new System.Windows.Forms.Label();
      this.buttonExit = new System.Windows.Forms.Button();
      this.buttonAct = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelTop
      // 
      this.labelTop.BackColor = System.Drawing.SystemColors.Info;
      this.labelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTop.Location = new System.Drawing.Point(0, 0);
      this.labelTop.Margin = new System.Windows.Forms.Padding(300, 0, 3, 0);
      this.labelTop.Name = "labelTop";
      this.labelTop.Size = new System.Drawing.Size(778, 47);
      this.labelTop.TabIndex = 0;
      this.labelTop.Text = "Полученные из КИАС документы будут включаться в раздел номенклатуры \"\".";
      this.labelTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.labelInfo);
      this.panel1.Controls.Add(this.buttonExit);
      this.panel1.Controls.Add(this.buttonAct);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 47);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(778, 356);
      this.panel1.TabIndex = 1;
      // 
      // labelInfo
      // 
      this.labelInfo.Dock = System.Windows.Forms.DockStyle.Left;
      this.labelInfo.Location = new System.Drawing.Point(0, 0);
      this.labelInfo.Name = "labelInfo";
      this.labelInfo.Padding = new System.Windows.Forms.Padding(5, 10, 0, 0);
      this.labelInfo.Size = new System.Drawing.Size(639, 356);
      this.labelInfo.TabIndex = 0;
      this.labelInfo.Text = "label";
      // 
      // buttonExit
      // 
      this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonExit.Location = new System.Drawing.Point(659, 88);
      this.buttonExit.Name = "buttonExit";
      this.buttonExit.Size = new System.Drawing.Size(104, 23);
      this.buttonExit.TabIndex = 2;
      this.buttonExit.Text = "Выход";
      this.buttonExit.UseVisualStyleBackColor = true;
      // 
      // buttonAct
      // 
      this.buttonAct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonAct.BackColor = System.Drawing.Color.Moccasin;
      this.buttonAct.Location = new System.Drawing.Point(659, 17);
      this.buttonAct.Name = "buttonAct";
      this.buttonAct.Size = new System.Drawing.Size(104, 43);
      this.buttonAct.TabIndex = 1;
      this.buttonAct.Text = "Распределить документы";
      this.buttonAct.UseVisualStyleBackColor = false;
      this.buttonAct.Click += new System.EventHandler(this.buttonAct_Click);
      // 
      // NomencEntryForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonExit;
      this.ClientSize = new System.Drawing.Size(778, 403);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.labelTop);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "NomencEntryForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Распределение в разделы номенклатуры дел документов КИАС";
      this.Load += new System.EventHandler(this.NomencEntryForm_Load);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label labelTop;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button buttonExit;
    private System.Windows.Forms.Button buttonAct;
    private System.Windows.Forms.Label labelInfo;
  }
}
