namespace QuasaNex.Forms.DossierForms
{
    partial class DossierSigner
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
            this.labelRez = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxTsp = new System.Windows.Forms.ComboBox();
            this.buttonChoice = new System.Windows.Forms.Button();
            this.labelCert = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSign = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonExit = new System.Windows.Forms.Button();
            this.groupBoxTsp = new System.Windows.Forms.GroupBox();
            this.checkBoxTsp = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxTsp.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBoxTsp);
            this.panel1.Controls.Add(this.labelRez);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.buttonSign);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 367);
            this.panel1.TabIndex = 0;
            // 
            // labelRez
            // 
            this.labelRez.Location = new System.Drawing.Point(43, 206);
            this.labelRez.Name = "labelRez";
            this.labelRez.Size = new System.Drawing.Size(371, 114);
            this.labelRez.TabIndex = 7;
            this.labelRez.Text = "label2";
            this.labelRez.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonChoice);
            this.groupBox1.Controls.Add(this.labelCert);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(500, 90);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // comboBoxTsp
            // 
            this.comboBoxTsp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTsp.FormattingEnabled = true;
            this.comboBoxTsp.Items.AddRange(new object[] {
            "УЦ \"Сертум-ПРО\" (http://pki.sertum-pro.ru/tsp2012/tsp.srf)",
            "УЦ СКБ Контур (http://pki.skbkontur.ru/tsp/tsp.srf)",
            "УЦ ИТК (http://service.itk23.ru/itcomTSP/tsp.srf)",
            "Тензор (http://tax4.tensor.ru/tsp-tensor_gost2012/tsp.srf)",
            "Тензор (\"http://tax4.tensor.ru/tsp/tsp.srf)",
            "УЦ \"КРИПТО-ПРО\" (http://qs.cryptopro.ru/tsp/tsp.srf)"});
            this.comboBoxTsp.Location = new System.Drawing.Point(26, 63);
            this.comboBoxTsp.Name = "comboBoxTsp";
            this.comboBoxTsp.Size = new System.Drawing.Size(446, 21);
            this.comboBoxTsp.TabIndex = 0;
            // 
            // buttonChoice
            // 
            this.buttonChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChoice.Location = new System.Drawing.Point(26, 58);
            this.buttonChoice.Name = "buttonChoice";
            this.buttonChoice.Size = new System.Drawing.Size(85, 23);
            this.buttonChoice.TabIndex = 3;
            this.buttonChoice.Text = "Сертификат";
            this.buttonChoice.UseVisualStyleBackColor = true;
            this.buttonChoice.Click += new System.EventHandler(this.buttonChoice_Click);
            // 
            // labelCert
            // 
            this.labelCert.Location = new System.Drawing.Point(23, 16);
            this.labelCert.Name = "labelCert";
            this.labelCert.Size = new System.Drawing.Size(429, 39);
            this.labelCert.TabIndex = 4;
            this.labelCert.Text = "Сертификат ЭЦП не выбран";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Службы TSP (штампа времени)";
            // 
            // buttonSign
            // 
            this.buttonSign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSign.BackColor = System.Drawing.Color.Moccasin;
            this.buttonSign.Enabled = false;
            this.buttonSign.Location = new System.Drawing.Point(533, 26);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(87, 41);
            this.buttonSign.TabIndex = 3;
            this.buttonSign.Text = "Подписать документ";
            this.buttonSign.UseVisualStyleBackColor = false;
            this.buttonSign.Click += new System.EventHandler(this.buttonSign_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonExit);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 327);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(638, 40);
            this.panel2.TabIndex = 1;
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(533, 9);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(87, 23);
            this.buttonExit.TabIndex = 0;
            this.buttonExit.Text = "Выход";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // groupBoxTsp
            // 
            this.groupBoxTsp.Controls.Add(this.checkBoxTsp);
            this.groupBoxTsp.Controls.Add(this.comboBoxTsp);
            this.groupBoxTsp.Controls.Add(this.label1);
            this.groupBoxTsp.Enabled = false;
            this.groupBoxTsp.Location = new System.Drawing.Point(12, 107);
            this.groupBoxTsp.Name = "groupBoxTsp";
            this.groupBoxTsp.Size = new System.Drawing.Size(500, 90);
            this.groupBoxTsp.TabIndex = 6;
            this.groupBoxTsp.TabStop = false;
            // 
            // checkBoxTsp
            // 
            this.checkBoxTsp.AutoSize = true;
            this.checkBoxTsp.Location = new System.Drawing.Point(26, 20);
            this.checkBoxTsp.Name = "checkBoxTsp";
            this.checkBoxTsp.Size = new System.Drawing.Size(189, 17);
            this.checkBoxTsp.TabIndex = 0;
            this.checkBoxTsp.Text = "Добавить штамп времени (TSP)";
            this.checkBoxTsp.UseVisualStyleBackColor = true;
            // 
            // DossierSigner
            // 
            this.AcceptButton = this.buttonExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 367);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DossierSigner";
            this.ShowIcon = false;
            this.Text = "Формирование электронной подписи";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxTsp.ResumeLayout(false);
            this.groupBoxTsp.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxTsp;
        private System.Windows.Forms.Label labelCert;
        private System.Windows.Forms.Button buttonChoice;
        private System.Windows.Forms.Button buttonSign;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelRez;
        private System.Windows.Forms.GroupBox groupBoxTsp;
        private System.Windows.Forms.CheckBox checkBoxTsp;
    }
}
