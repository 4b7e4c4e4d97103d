/*
 * A dialog that shows the organisations, date periods and document count for a list of document
 * reviews, then runs the inventory export in DocumentInventory when Start is clicked. Progress
 * from the export is written into the info label. While the export runs, the InProgress flag
 * disables the buttons in panel1, and the closing handler refuses user attempts to close. Both are
 * reset after the awaited export returns. The checkbox supplies the layout option passed to the
 * export.
 */
using QuasaNex.Domain.Items.MainTreeView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.Reports.DocInventory
{
    public class DocInventoryForm : Form
    {
        #region Поля класса

        private bool inProress;
        private readonly string modulus;
        private IContainer components;
        private Panel panel2;
        private Panel panel1;
        private Label labelInfo;
        private Button buttonClose;
        private Button buttonStart;
        private Label labelScope;
        private CheckBox checkBoxLandscape;

        #endregion Поля класса

        public DocInventoryForm(List<DocReview> docReviews, string modulus)
        {
            InitializeComponent();
            DocReviews = docReviews;
            this.modulus = modulus;
            labelScope.Text = "Организации и периоды дат документов: \n"+ modulus;
            labelInfo.Text = $"Количество документов: {DocReviews.Count()}.";
        }

        /// <summary>
        /// The setter keeps the flag and the button state in step, so assign through this property;
        /// writing inProress directly would leave the buttons enabled.
        /// </summary>
        private bool InProgress
        {
            get { return inProress; }
            set
            {
                inProress = value;
                BlockButton(inProress);
            }
        }

        public List<DocReview> DocReviews { get; }

        private async void buttonStart_Click(object sender, System.EventArgs e)
        {
            InProgress = true;

            // Progress<int> captures the UI synchronization context when it is created, so this
            // lambda can update labelInfo directly. For example, a reported 5 with 20 reviews
            // shows "5 из 20".
            Progress<int> progressIndicator = new Progress<int>((per) =>
            {
                labelInfo.Text = $"Обработано документов {per} из {DocReviews.Count()}.";
            });

            var inventory = new DocumentInventory();
            await inventory.MakeXslxInventory(progressIndicator, DocReviews, modulus, checkBoxLandscape.Checked);
            InProgress = false;
            labelInfo.Text = "Создание описи завершено.";
        }

        private void BlockButton(bool inProress)
        {
            // Only direct children of panel1 are visited.
            foreach (var item in panel1.Controls)
            {
                if (item is Button button)
                {
                    button.Enabled = !inProress;
                }
            }
        }

        private void CertificateForDocForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are cancelled while work runs; other close reasons
            // still proceed.
            if (inProress && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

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
            panel2 = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            labelScope = new System.Windows.Forms.Label();
            labelInfo = new System.Windows.Forms.Label();
            buttonClose = new System.Windows.Forms.Button();
            buttonStart = new System.Windows.Forms.Button();
            checkBoxLandscape = new System.Windows.Forms.CheckBox();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel2
            // 
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 293);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(720, 35);
            panel2.TabIndex = 3;
            // 
            // panel1
            // 
            panel1.Controls.Add(checkBoxLandscape);
            panel1.Controls.Add(labelScope);
            panel1.Controls.Add(labelInfo);
            panel1.Controls.Add(buttonClose);
            panel1.Controls.Add(buttonStart);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(720, 328);
            panel1.TabIndex = 2;
            // 
            // labelScope
            // 
            labelScope.Location = new System.Drawing.Point(21, 17);
            labelScope.Name = "labelScope";
            labelScope.Size = new System.Drawing.Size(534, 47);
            labelScope.TabIndex = 3;
            labelScope.Text = "Подождите...";
            // 
            // labelInfo
            // 
            labelInfo.AutoSize = true;
            labelInfo.Location = new System.Drawing.Point(21, 64);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new System.Drawing.Size(73, 13);
            labelInfo.TabIndex = 2;
            labelInfo.Text = "Подождите...";
            // 
            // buttonClose
            // 
            buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonClose.Location = new System.Drawing.Point(578, 64);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(120, 30);
            buttonClose.TabIndex = 1;
            buttonClose.Text = "Выйти";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += buttonClose_Click;
            // 
            // buttonStart
            // 
            buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonStart.BackColor = System.Drawing.Color.Moccasin;
            buttonStart.Location = new System.Drawing.Point(578, 17);
            buttonStart.Name = "buttonStart";
            buttonStart.Size = new System.Drawing.Size(120, 30);
            buttonStart.TabIndex = 0;
            buttonStart.Text = "Начать";
            buttonStart.UseVisualStyleBackColor = false;
            buttonStart.Click += buttonStart_Click;
            // 
            // checkBoxLandscape
            // 
            checkBoxLandscape.AutoSize = true;
            checkBoxLandscape.Checked = true;
            checkBoxLandscape.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBoxLandscape.Location = new System.Drawing.Point(24, 201);
            checkBoxLandscape.Name = "checkBoxLandscape";
            checkBoxLandscape.Size = new System.Drawing.Size(311, 17);
            checkBoxLandscape.TabIndex = 4;
            checkBoxLandscape.Text = "формировать в формате \"одна строка - один документ\"";
            checkBoxLandscape.UseVisualStyleBackColor = true;
            // 
            // DocInventoryForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(720, 328);
            Controls.Add(panel2);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DocInventoryForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Формирование описи документов";
            FormClosing += CertificateForDocForm_FormClosing;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
