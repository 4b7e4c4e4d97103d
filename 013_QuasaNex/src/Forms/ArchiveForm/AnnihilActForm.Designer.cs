using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Core;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.DocFlow;
using System.Security.Cryptography.X509Certificates;
using DiadocApiAction;
using Diadoc.Api.Proto;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.DossierForms;
using QuasaNex.Core.PdfStamper;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.Sbis;
using NLog;
using System.Security.Cryptography;
using GostCryptography.Pkcs;
using QuasaNex.Core.Crypto;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.Forms.ArchiveForm
{
    partial class AnnihilActForm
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.textBoxOrg = new System.Windows.Forms.TextBox();
            this.labelOrg = new System.Windows.Forms.Label();
            this.buttonSignature = new System.Windows.Forms.Button();
            this.groupBoxAnnulate = new System.Windows.Forms.GroupBox();
            this.labelAnnulateUser = new System.Windows.Forms.Label();
            this.textBoxAnnulateUser = new System.Windows.Forms.TextBox();
            this.labelAnnulateDate = new System.Windows.Forms.Label();
            this.dateTimePickerCancelDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.checkBoxAnnulated = new System.Windows.Forms.CheckBox();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.textBoxMidName = new System.Windows.Forms.TextBox();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.dateTimePickerFlowDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.textBoxDescrption = new System.Windows.Forms.TextBox();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.buttonView = new System.Windows.Forms.Button();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.dataGridViewDocs = new System.Windows.Forms.DataGridView();
            this.ColumnDocName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.groupBoxAnnulate.SuspendLayout();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocs)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.textBoxOrg);
            this.panelTop.Controls.Add(this.labelOrg);
            this.panelTop.Controls.Add(this.buttonSignature);
            this.panelTop.Controls.Add(this.groupBoxAnnulate);
            this.panelTop.Controls.Add(this.textBoxLastName);
            this.panelTop.Controls.Add(this.textBoxMidName);
            this.panelTop.Controls.Add(this.textBoxFirstName);
            this.panelTop.Controls.Add(this.labelUser);
            this.panelTop.Controls.Add(this.dateTimePickerFlowDate);
            this.panelTop.Controls.Add(this.labelDescription);
            this.panelTop.Controls.Add(this.labelDate);
            this.panelTop.Controls.Add(this.labelNumber);
            this.panelTop.Controls.Add(this.textBoxDescrption);
            this.panelTop.Controls.Add(this.textBoxNumber);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(768, 256);
            this.panelTop.TabIndex = 1;
            // 
            // textBoxOrg
            // 
            this.textBoxOrg.Enabled = false;
            this.textBoxOrg.Location = new System.Drawing.Point(178, 111);
            this.textBoxOrg.Name = "textBoxOrg";
            this.textBoxOrg.Size = new System.Drawing.Size(188, 20);
            this.textBoxOrg.TabIndex = 18;
            // 
            // labelOrg
            // 
            this.labelOrg.AutoSize = true;
            this.labelOrg.Location = new System.Drawing.Point(13, 114);
            this.labelOrg.Name = "labelOrg";
            this.labelOrg.Size = new System.Drawing.Size(74, 13);
            this.labelOrg.TabIndex = 19;
            this.labelOrg.Text = "Организация"; 
            // 
            // buttonSignature
            // 
            this.buttonSignature.Enabled = false;
            this.buttonSignature.Location = new System.Drawing.Point(674, 59);
            this.buttonSignature.Name = "buttonSignature";
            this.buttonSignature.Size = new System.Drawing.Size(75, 23);
            this.buttonSignature.TabIndex = 13;
            this.buttonSignature.Text = "Подписать";
            this.buttonSignature.UseVisualStyleBackColor = true;
            this.buttonSignature.Click += new System.EventHandler(this.buttonSignature_Click);
            // 
            // groupBoxAnnulate
            // 
            this.groupBoxAnnulate.Controls.Add(this.labelAnnulateUser);
            this.groupBoxAnnulate.Controls.Add(this.textBoxAnnulateUser);
            this.groupBoxAnnulate.Controls.Add(this.labelAnnulateDate);
            this.groupBoxAnnulate.Controls.Add(this.dateTimePickerCancelDate);
            this.groupBoxAnnulate.Controls.Add(this.checkBoxAnnulated);
            this.groupBoxAnnulate.Location = new System.Drawing.Point(16, 163);
            this.groupBoxAnnulate.Name = "groupBoxAnnulate";
            this.groupBoxAnnulate.Size = new System.Drawing.Size(740, 81);
            this.groupBoxAnnulate.TabIndex = 11;
            this.groupBoxAnnulate.TabStop = false;
            this.groupBoxAnnulate.Text = "Аннулирование акта";
            // 
            // labelAnnulateUser
            // 
            this.labelAnnulateUser.AutoSize = true;
            this.labelAnnulateUser.Location = new System.Drawing.Point(6, 44);
            this.labelAnnulateUser.Name = "labelAnnulateUser";
            this.labelAnnulateUser.Size = new System.Drawing.Size(93, 13);
            this.labelAnnulateUser.TabIndex = 12;
            this.labelAnnulateUser.Text = "Аннулировал акт";
            // 
            // textBoxAnnulateUser
            // 
            this.textBoxAnnulateUser.Enabled = false;
            this.textBoxAnnulateUser.Location = new System.Drawing.Point(162, 41);
            this.textBoxAnnulateUser.Name = "textBoxAnnulateUser";
            this.textBoxAnnulateUser.Size = new System.Drawing.Size(188, 20);
            this.textBoxAnnulateUser.TabIndex = 0;
            // 
            // labelAnnulateDate
            // 
            this.labelAnnulateDate.AutoSize = true;
            this.labelAnnulateDate.Location = new System.Drawing.Point(355, 18);
            this.labelAnnulateDate.Name = "labelAnnulateDate";
            this.labelAnnulateDate.Size = new System.Drawing.Size(139, 13);
            this.labelAnnulateDate.TabIndex = 8;
            this.labelAnnulateDate.Text = "Дата аннулирования акта";
            // 
            // dateTimePickerCancelDate
            // 
            this.dateTimePickerCancelDate.CustomFormat = " ";
            this.dateTimePickerCancelDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCancelDate.Location = new System.Drawing.Point(552, 13);
            this.dateTimePickerCancelDate.Name = "dateTimePickerCancelDate";
            this.dateTimePickerCancelDate.Size = new System.Drawing.Size(182, 20);
            this.dateTimePickerCancelDate.TabIndex = 1;
            this.dateTimePickerCancelDate.ValueChanged += new System.EventHandler(this.dateTimePickerCancelDate_ValueChanged);
            // 
            // checkBoxAnnulated
            // 
            this.checkBoxAnnulated.AutoSize = true;
            this.checkBoxAnnulated.Location = new System.Drawing.Point(162, 18);
            this.checkBoxAnnulated.Name = "checkBoxAnnulated";
            this.checkBoxAnnulated.Size = new System.Drawing.Size(112, 17);
            this.checkBoxAnnulated.TabIndex = 0;
            this.checkBoxAnnulated.Text = "Акт аннулирован";
            this.checkBoxAnnulated.UseVisualStyleBackColor = true;
            // 
            // textBoxLastName
            // 
            this.textBoxLastName.Enabled = false;
            this.textBoxLastName.Location = new System.Drawing.Point(178, 137);
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.Size = new System.Drawing.Size(188, 20);
            this.textBoxLastName.TabIndex = 3;
            // 
            // textBoxMidName
            // 
            this.textBoxMidName.Enabled = false;
            this.textBoxMidName.Location = new System.Drawing.Point(568, 137);
            this.textBoxMidName.Name = "textBoxMidName";
            this.textBoxMidName.Size = new System.Drawing.Size(188, 20);
            this.textBoxMidName.TabIndex = 5;
            this.textBoxMidName.Visible = false;
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.Enabled = false;
            this.textBoxFirstName.Location = new System.Drawing.Point(374, 137);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(188, 20);
            this.textBoxFirstName.TabIndex = 4;
            this.textBoxFirstName.Visible = false;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(13, 140);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(75, 13);
            this.labelUser.TabIndex = 7;
            this.labelUser.Text = "Составил акт";
            // 
            // dateTimePickerFlowDate
            // 
            this.dateTimePickerFlowDate.CustomFormat = " ";
            this.dateTimePickerFlowDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFlowDate.Location = new System.Drawing.Point(178, 58);
            this.dateTimePickerFlowDate.Name = "dateTimePickerFlowDate";
            this.dateTimePickerFlowDate.Size = new System.Drawing.Size(188, 20);
            this.dateTimePickerFlowDate.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(13, 88);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 5;
            this.labelDescription.Text = "Основание";
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(13, 65);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(127, 13);
            this.labelDate.TabIndex = 4;
            this.labelDate.Text = "Дата составления акта";
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(13, 38);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(67, 13);
            this.labelNumber.TabIndex = 3;
            this.labelNumber.Text = "Номер акта";
            // 
            // textBoxDescrption
            // 
            this.textBoxDescrption.Location = new System.Drawing.Point(178, 85);
            this.textBoxDescrption.Name = "textBoxDescrption";
            this.textBoxDescrption.Size = new System.Drawing.Size(578, 20);
            this.textBoxDescrption.TabIndex = 2;
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Location = new System.Drawing.Point(178, 32);
            this.textBoxNumber.MaxLength = 50;
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxNumber.TabIndex = 0;
            // 
            // buttonView
            // 
            this.buttonView.Location = new System.Drawing.Point(674, 12);
            this.buttonView.Name = "buttonView";
            this.buttonView.Size = new System.Drawing.Size(75, 38);
            this.buttonView.TabIndex = 12;
            this.buttonView.Text = "Просмотр акта";
            this.buttonView.UseVisualStyleBackColor = true;
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.dataGridViewDocs);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 256);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(768, 250);
            this.panelGrid.TabIndex = 2;
            // 
            // dataGridViewDocs
            // 
            this.dataGridViewDocs.AllowUserToAddRows = false;
            this.dataGridViewDocs.AllowUserToDeleteRows = false;
            this.dataGridViewDocs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewDocs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDocs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDocName});
            this.dataGridViewDocs.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewDocs.Name = "dataGridViewDocs";
            this.dataGridViewDocs.ReadOnly = true;
            this.dataGridViewDocs.Size = new System.Drawing.Size(768, 238);
            this.dataGridViewDocs.TabIndex = 0;
            this.dataGridViewDocs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDocs_CellDoubleClick);
            // 
            // ColumnDocName
            // 
            this.ColumnDocName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDocName.DataPropertyName = "DocName";
            this.ColumnDocName.HeaderText = "Документы";
            this.ColumnDocName.Name = "ColumnDocName";
            this.ColumnDocName.ReadOnly = true;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonAccept);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 506);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(768, 38);
            this.panelBottom.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(649, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(107, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccept.Location = new System.Drawing.Point(536, 6);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(107, 23);
            this.buttonAccept.TabIndex = 0;
            this.buttonAccept.Text = "Сформировать";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // AnnihilActForm
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(768, 544);
            this.Controls.Add(this.buttonView);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "AnnihilActForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Акт удаления документов, не подлежащих хранению";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.groupBoxAnnulate.ResumeLayout(false);
            this.groupBoxAnnulate.PerformLayout();
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocs)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.GroupBox groupBoxAnnulate;
        private System.Windows.Forms.Label labelAnnulateDate;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerCancelDate;
        private System.Windows.Forms.CheckBox checkBoxAnnulated;
        private System.Windows.Forms.TextBox textBoxLastName;
        private System.Windows.Forms.TextBox textBoxMidName;
        private System.Windows.Forms.TextBox textBoxFirstName;
        private System.Windows.Forms.Label labelUser;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerFlowDate;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.TextBox textBoxDescrption;
        private System.Windows.Forms.TextBox textBoxNumber;
        private System.Windows.Forms.DataGridView dataGridViewDocs;
        private System.Windows.Forms.Label labelAnnulateUser;
        private System.Windows.Forms.TextBox textBoxAnnulateUser;
        private System.Windows.Forms.Button buttonSignature;
        private System.Windows.Forms.Button buttonView;
        private System.Windows.Forms.TextBox textBoxOrg;
        private System.Windows.Forms.Label labelOrg;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDocName;
    }
}
