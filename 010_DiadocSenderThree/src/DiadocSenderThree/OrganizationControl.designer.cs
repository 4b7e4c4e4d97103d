using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Diadoc.Api.Proto;
using DiadocApiAction.ApiCommand;

namespace DiadocSenderThree
{
    public class OrganizationControl : UserControl
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;

        public OrganizationControl(Organization organization)
        {
            InitializeComponent();
            Organization = organization;
            Init();
        }

        public Organization Organization { get; }

        public void Init()
        {
            labelName.Text = $"{Organization.FullName}" +
                             $"\n( {Organization.Inn} / {Organization.Kpp} )";
        }

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationControl));
            labelName = new Label();
            pictureBoxSelected = new PictureBox();
            Send = new System.Windows.Forms.Button();
            ((ISupportInitialize)(pictureBoxSelected)).BeginInit();
            SuspendLayout();
            // 
            // labelName
            // 
            labelName.AutoSize = true;
            labelName.Location = new System.Drawing.Point(4, 4);
            labelName.MaximumSize = new System.Drawing.Size(165, 50);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(0, 13);
            labelName.TabIndex = 0;
            labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxSelected
            // 
            pictureBoxSelected.Image = (System.Drawing.Image)(resources.GetObject("pictureBoxSelected.Image"));
            pictureBoxSelected.Location = new System.Drawing.Point(166, 0);
            pictureBoxSelected.Name = "pictureBoxSelected";
            pictureBoxSelected.Size = new System.Drawing.Size(20, 17);
            pictureBoxSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pictureBoxSelected.TabIndex = 2;
            pictureBoxSelected.TabStop = false;
            pictureBoxSelected.Visible = false;
            // 
            // Send
            // 
            Send.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Send.Image = Properties.Resources.DoubleNext_16x16;
            Send.Location = new System.Drawing.Point(151, 65);
            Send.Name = "Send";
            Send.Size = new System.Drawing.Size(35, 22);
            Send.TabIndex = 1;
            Send.UseVisualStyleBackColor = true;
            Send.Click += new EventHandler(Send_Click);
            // 
            // OrganizationControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Ivory;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(pictureBoxSelected);
            Controls.Add(Send);
            Controls.Add(labelName);
            Name = "OrganizationControl";
            Size = new System.Drawing.Size(187, 88);
            ((ISupportInitialize)(pictureBoxSelected)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void Send_Click(object sender, EventArgs e)
        {
            var organizationSender = new SenderFilesControl(Organization)
            {
                Dock = DockStyle.Fill
            };

            foreach (OrganizationControl organizationControl in ParentForm.Controls.Find("OrganizationControl",
                true))
            {
                organizationControl.pictureBoxSelected.Visible = false;
            }

            pictureBoxSelected.Visible = true;

            SplitContainer splitContainerSingle = (SplitContainer)ParentForm.Controls.Find("splitContainerSingle", true).FirstOrDefault();
            splitContainerSingle.Panel2.Controls.Clear();
            if (new ApiCommand().CheckClientId(null))
            {
                splitContainerSingle.Panel2.Controls.Add(organizationSender);
            }
            else
            {
                return;
            }
            splitContainerSingle.SplitterDistance = 1;

            ToolStripStatusLabel toolStripStatusLabel1 =
                (ToolStripStatusLabel)((StatusStrip)ParentForm.Controls.Find("statusStripFirst", true)
                    .FirstOrDefault()).Items.Find("toolStripStatusLabel1", true).FirstOrDefault();
            toolStripStatusLabel1.Text = $"Всего контрагентов: {organizationSender.CounterAgents.Count}";

            var buttonCounterSpread = (Button)ParentForm.Controls.Find("buttonCounterSpread", true).FirstOrDefault();
            if (buttonCounterSpread != null && !buttonCounterSpread.Enabled)
                buttonCounterSpread.Enabled = true;

        }

        #endregion

        private Label labelName;
        private Button Send;
        private PictureBox pictureBoxSelected;
    }
}
