namespace RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard
{
  partial class GetWizardForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetWizardForm));
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.buttonNext = new System.Windows.Forms.Button();
      this.buttonPrev = new System.Windows.Forms.Button();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.bottomPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // bottomPanel
      // 
      this.bottomPanel.Controls.Add(this.buttonNext);
      this.bottomPanel.Controls.Add(this.buttonPrev);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point(0, 405);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size(800, 45);
      this.bottomPanel.TabIndex = 0;
      // 
      // buttonNext
      // 
      this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNext.Image = global::RENBERIO.QuasaNex.CryptoProArchive.Properties.Resources.Next_16x16;
      this.buttonNext.Location = new System.Drawing.Point(688, 10);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new System.Drawing.Size(100, 25);
      this.buttonNext.TabIndex = 3;
      this.buttonNext.Text = "Далее";
      this.buttonNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.buttonNext.UseVisualStyleBackColor = true;
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonPrev
      // 
      this.buttonPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonPrev.Image = global::RENBERIO.QuasaNex.CryptoProArchive.Properties.Resources.Prev_16x16;
      this.buttonPrev.Location = new System.Drawing.Point(582, 10);
      this.buttonPrev.Name = "buttonPrev";
      this.buttonPrev.Size = new System.Drawing.Size(100, 25);
      this.buttonPrev.TabIndex = 2;
      this.buttonPrev.Text = "Назад";
      this.buttonPrev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.buttonPrev.UseVisualStyleBackColor = true;
      this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
      // 
      // contentPanel
      // 
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.contentPanel.Location = new System.Drawing.Point(0, 0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Size = new System.Drawing.Size(800, 405);
      this.contentPanel.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.label1.Location = new System.Drawing.Point(0, 403);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(800, 2);
      this.label1.TabIndex = 2;
      // 
      // GetWizardForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.contentPanel);
      this.Controls.Add(this.bottomPanel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "GetWizardForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Получение подписей из КриптоПро Архив";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SendWizardForm_FormClosed);
      this.bottomPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.Panel contentPanel;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.Button buttonPrev;
    private System.Windows.Forms.Label label1;
  }
}
