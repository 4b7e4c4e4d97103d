namespace QuasaNex.Forms.DossierForms
{
    partial class DossierSignerArm6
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
            this.groupBoxDoc = new System.Windows.Forms.GroupBox();
            this.labelDoc = new System.Windows.Forms.Label();
            this.labelRez = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.radioButtonArch = new System.Windows.Forms.RadioButton();
            this.radioButtonLongType = new System.Windows.Forms.RadioButton();
            this.radioButtonTimeStamp = new System.Windows.Forms.RadioButton();
            this.radioButtonBase = new System.Windows.Forms.RadioButton();
            this.comboBoxTsp = new System.Windows.Forms.ComboBox();
            this.buttonChoice = new System.Windows.Forms.Button();
            this.labelCert = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSign = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonExit = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBoxDoc.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBoxDoc);
            this.panel1.Controls.Add(this.labelRez);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.buttonSign);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(839, 513);
            this.panel1.TabIndex = 0;
            // 
            // groupBoxDoc
            // 
            this.groupBoxDoc.Controls.Add(this.labelDoc);
            this.groupBoxDoc.Location = new System.Drawing.Point(12, 12);
            this.groupBoxDoc.Name = "groupBoxDoc";
            this.groupBoxDoc.Size = new System.Drawing.Size(723, 50);
            this.groupBoxDoc.TabIndex = 8;
            this.groupBoxDoc.TabStop = false;
            this.groupBoxDoc.Text = "Документ";
            // 
            // labelDoc
            // 
            this.labelDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDoc.Location = new System.Drawing.Point(3, 16);
            this.labelDoc.Name = "labelDoc";
            this.labelDoc.Size = new System.Drawing.Size(717, 31);
            this.labelDoc.TabIndex = 0;
            this.labelDoc.Text = "label2";
            // 
            // labelRez
            // 
            this.labelRez.Location = new System.Drawing.Point(18, 299);
            this.labelRez.Name = "labelRez";
            this.labelRez.Size = new System.Drawing.Size(717, 114);
            this.labelRez.TabIndex = 7;
            this.labelRez.Text = "label2";
            this.labelRez.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.radioButtonArch);
            this.groupBox1.Controls.Add(this.radioButtonLongType);
            this.groupBox1.Controls.Add(this.radioButtonTimeStamp);
            this.groupBox1.Controls.Add(this.radioButtonBase);
            this.groupBox1.Controls.Add(this.comboBoxTsp);
            this.groupBox1.Controls.Add(this.buttonChoice);
            this.groupBox1.Controls.Add(this.labelCert);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(723, 216);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Настройки подписи";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(290, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(301, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Службы OCSP (состояние статуса сетевого сертификата)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(290, 105);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(166, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Службы TSP (штампа времени)";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "УЦ \"Сертум-ПРО\" (http://pki.sertum-pro.ru/ocspn2/ocsp.srf)",
            "УЦ \"Сертум-ПРО\" (http://pki.sertum-pro.ru/ocspq/ocsp.srf)",
            "УЦ \"Сертум-ПРО\" (http://pki.sertum-pro.ru/ocsp/ocsp.srf)",
            "УЦ СКБ Контур (http://pki.skbkontur.ru/ocspn2/ocsp.srf)",
            "УЦ СКБ Контур (http://pki.skbkontur.ru/ocspq/ocsp.srf)",
            "УЦ СКБ Контур (http://pki.skbkontur.ru/ocsp/ocsp.srf)"});
            this.comboBox1.Location = new System.Drawing.Point(283, 163);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(429, 21);
            this.comboBox1.TabIndex = 9;
            // 
            // radioButtonArch
            // 
            this.radioButtonArch.AutoSize = true;
            this.radioButtonArch.Location = new System.Drawing.Point(9, 167);
            this.radioButtonArch.Name = "radioButtonArch";
            this.radioButtonArch.Size = new System.Drawing.Size(69, 17);
            this.radioButtonArch.TabIndex = 8;
            this.radioButtonArch.Text = "CAdES-A";
            this.radioButtonArch.UseVisualStyleBackColor = true;
            // 
            // radioButtonLongType
            // 
            this.radioButtonLongType.AutoSize = true;
            this.radioButtonLongType.Location = new System.Drawing.Point(9, 121);
            this.radioButtonLongType.Name = "radioButtonLongType";
            this.radioButtonLongType.Size = new System.Drawing.Size(132, 17);
            this.radioButtonLongType.TabIndex = 7;
            this.radioButtonLongType.Text = "CAdES-X Long Type 1";
            this.radioButtonLongType.UseVisualStyleBackColor = true;
            // 
            // radioButtonTimeStamp
            // 
            this.radioButtonTimeStamp.AutoSize = true;
            this.radioButtonTimeStamp.Location = new System.Drawing.Point(8, 144);
            this.radioButtonTimeStamp.Name = "radioButtonTimeStamp";
            this.radioButtonTimeStamp.Size = new System.Drawing.Size(69, 17);
            this.radioButtonTimeStamp.TabIndex = 6;
            this.radioButtonTimeStamp.Text = "CAdES-T";
            this.radioButtonTimeStamp.UseVisualStyleBackColor = true;
            // 
            // radioButtonBase
            // 
            this.radioButtonBase.AutoSize = true;
            this.radioButtonBase.Checked = true;
            this.radioButtonBase.Location = new System.Drawing.Point(9, 98);
            this.radioButtonBase.Name = "radioButtonBase";
            this.radioButtonBase.Size = new System.Drawing.Size(86, 17);
            this.radioButtonBase.TabIndex = 5;
            this.radioButtonBase.TabStop = true;
            this.radioButtonBase.Text = "CAdES-Base";
            this.radioButtonBase.UseVisualStyleBackColor = true;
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
            this.comboBoxTsp.Location = new System.Drawing.Point(283, 121);
            this.comboBoxTsp.Name = "comboBoxTsp";
            this.comboBoxTsp.Size = new System.Drawing.Size(429, 21);
            this.comboBoxTsp.TabIndex = 0;
            // 
            // buttonChoice
            // 
            this.buttonChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChoice.Location = new System.Drawing.Point(9, 58);
            this.buttonChoice.Name = "buttonChoice";
            this.buttonChoice.Size = new System.Drawing.Size(85, 23);
            this.buttonChoice.TabIndex = 3;
            this.buttonChoice.Text = "Сертификат";
            this.buttonChoice.UseVisualStyleBackColor = true;
            this.buttonChoice.Click += new System.EventHandler(this.buttonChoice_Click);
            // 
            // labelCert
            // 
            this.labelCert.Location = new System.Drawing.Point(6, 16);
            this.labelCert.Name = "labelCert";
            this.labelCert.Size = new System.Drawing.Size(711, 39);
            this.labelCert.TabIndex = 4;
            this.labelCert.Text = "Сертификат ЭЦП не выбран";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(280, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Службы TSP (штампа времени)";
            // 
            // buttonSign
            // 
            this.buttonSign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSign.BackColor = System.Drawing.Color.Moccasin;
            this.buttonSign.Enabled = false;
            this.buttonSign.Location = new System.Drawing.Point(742, 18);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(85, 41);
            this.buttonSign.TabIndex = 3;
            this.buttonSign.Text = "Подписать документ";
            this.buttonSign.UseVisualStyleBackColor = false;
            this.buttonSign.Click += new System.EventHandler(this.buttonSign_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonExit);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 473);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(839, 40);
            this.panel2.TabIndex = 1;
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(734, 9);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(87, 23);
            this.buttonExit.TabIndex = 0;
            this.buttonExit.Text = "Выход";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // DossierSignerArm6
            // 
            this.AcceptButton = this.buttonExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(839, 513);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DossierSignerArm6";
            this.ShowIcon = false;
            this.Text = "Подписание эл. документа средствами КриптоАРМ 6";
            this.panel1.ResumeLayout(false);
            this.groupBoxDoc.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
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
        private System.Windows.Forms.GroupBox groupBoxDoc;
        private System.Windows.Forms.Label labelDoc;
        private System.Windows.Forms.RadioButton radioButtonArch;
        private System.Windows.Forms.RadioButton radioButtonLongType;
        private System.Windows.Forms.RadioButton radioButtonTimeStamp;
        private System.Windows.Forms.RadioButton radioButtonBase;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
    }
}
