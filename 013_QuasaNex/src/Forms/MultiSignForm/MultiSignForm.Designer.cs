namespace QuasaNex.Forms.MultiSignForm
{
    partial class MultiSignForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSaveInfo = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.labelRez = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxTsp = new System.Windows.Forms.ComboBox();
            this.buttonChoice = new System.Windows.Forms.Button();
            this.labelCert = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSign = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonSaveInfo);
            this.panel1.Controls.Add(this.buttonExit);
            this.panel1.Controls.Add(this.labelRez);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.buttonSign);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(628, 373);
            this.panel1.TabIndex = 0;
            // 
            // buttonSaveInfo
            // 
            this.buttonSaveInfo.Location = new System.Drawing.Point(521, 90);
            this.buttonSaveInfo.Name = "buttonSaveInfo";
            this.buttonSaveInfo.Size = new System.Drawing.Size(95, 39);
            this.buttonSaveInfo.TabIndex = 8;
            this.buttonSaveInfo.Text = "Показать сведения";
            this.buttonSaveInfo.UseVisualStyleBackColor = true;
            this.buttonSaveInfo.Click += new System.EventHandler(this.buttonSaveInfo_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(521, 177);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(95, 23);
            this.buttonExit.TabIndex = 0;
            this.buttonExit.Text = "Выход";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // labelRez
            // 
            this.labelRez.Location = new System.Drawing.Point(43, 206);
            this.labelRez.Name = "labelRez";
            this.labelRez.Size = new System.Drawing.Size(462, 114);
            this.labelRez.TabIndex = 7;
            this.labelRez.Text = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxTsp);
            this.groupBox1.Controls.Add(this.buttonChoice);
            this.groupBox1.Controls.Add(this.labelCert);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(23, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(482, 174);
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
            this.comboBoxTsp.Location = new System.Drawing.Point(23, 132);
            this.comboBoxTsp.Name = "comboBoxTsp";
            this.comboBoxTsp.Size = new System.Drawing.Size(429, 21);
            this.comboBoxTsp.TabIndex = 0;
            // 
            // buttonChoice
            // 
            this.buttonChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChoice.Location = new System.Drawing.Point(23, 58);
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
            this.label1.Location = new System.Drawing.Point(23, 116);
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
            this.buttonSign.Location = new System.Drawing.Point(521, 32);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(95, 52);
            this.buttonSign.TabIndex = 3;
            this.buttonSign.Text = "Подписать документы";
            this.buttonSign.UseVisualStyleBackColor = false;
            this.buttonSign.Click += new System.EventHandler(this.buttonSign_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 333);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(628, 40);
            this.panel2.TabIndex = 1;
            // 
            // MultiSignForm
            // 
            this.AcceptButton = this.buttonExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 373);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiSignForm";
            this.ShowIcon = false;
            this.Text = "Групповое подписание документов электронной подписью со штампом времени (TSP)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiSignForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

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
        private System.Windows.Forms.Button buttonSaveInfo;
    }
}
