/*
 * Dialog that creates or edits one deal-space row. Both constructors run Init, which loads the row
 * or creates a new one, shows the organization's short name and binds the index, name and remark
 * boxes to the row through a BindingSource. The organization button opens a selection dialog and
 * writes the chosen id into the row. Save commits pending edits, checks the row, then inserts or
 * updates it through the factory and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.FactDealSpace;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.DealSpace;
using QuasaNex.NsiForms;

namespace QuasaNex.Forms.DealSpace
{
    /// <summary>
    /// Форма сведений о деле
    /// </summary>
    public class DealSpaceEditForm : Form
    {
        private DealSpaceRow DealSpace { get; set; }
        public int DealSpaceOrgId { get; private set; }
        private readonly int id;
        public DealSpaceKind DealSpaceKind { get; }
        private IContainer components;
        private Panel panel2;
        private Button buttonCancel;
        private Button buttonSave;
        private Panel panel1;
        private TextBox tbSender;
        private Button btnSelectOrg;
        private Label label10;
        private TextBox textBoxIdx;
        private TextBox textBoxRemark;
        private Label label5;
        private Label label1;
        private Label label2;
        private TextBox textBoxName;
        private BindingSource bindingSourceDealSpace;

        /// <summary>
        /// Конструктор для добавления новой записи
        /// </summary>
        public DealSpaceEditForm(int id, DealSpaceKind dealSpaceKind = DealSpaceKind.Story)
        {
            InitializeComponent();
            this.id = id;
            DealSpaceKind = dealSpaceKind;
            // Init reads id and DealSpaceKind, so both must be assigned before it runs.
            Init();
        }

        /// <summary>
        /// Конструктор для редактирования записи
        /// </summary>
        public DealSpaceEditForm(DealSpaceRow dsr)
        {
            InitializeComponent();
            id = dsr.Id;
            DealSpaceKind = dsr.Kind;
            // Init keeps this row only while id is 0; a non-zero id makes Init fetch the row again
            // from the factory.
            DealSpace = dsr;
            Init();
        }

        private void Init()
        {
            if (id != 0)
            {
                // An id of 0 means an unsaved row, so nothing is fetched in that case.
                DealSpace = new DealSpaceFactory().FetchDealSpaceList(new[] { id }).FirstOrDefault();
            }
            else if (DealSpace == null)
            {
                DealSpace = new DealSpaceRow { Kind = DealSpaceKind };
            }

            DealSpaceOrgId = DealSpace.OrganizationId;
            // When no master subject has a matching id, the text is null and the box shows empty.
            tbSender.Text = new SubjectFactory().GetMasterSubjectList().FirstOrDefault(f => f.Id == DealSpaceOrgId)?.ShortName;
            if (DealSpace.Kind == DealSpaceKind.Story)
            {
                // For Story rows the organization is fixed to the loaded value and cannot be
                // changed here.
                btnSelectOrg.Enabled = false;
            }

            //Биндинг текстбоксов
            bindingSourceDealSpace.DataSource = DealSpace;
            textBoxIdx.DataBindings.Add(new Binding("Text", bindingSourceDealSpace, "DealIndex", true));
            textBoxName.DataBindings.Add(new Binding("Text", bindingSourceDealSpace, "Name", true));
            textBoxRemark.DataBindings.Add(new Binding("Text", bindingSourceDealSpace, "Remark", true));
        }

        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            var orgEditForm = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            // The selection list opens positioned on the last organization picked, which the OK
            // branch below stores again.
            orgEditForm.Seek(LocalSettings.Instance.LastOrgIdFinder, OrgFormOpenMode.SelectOrg);
            if (orgEditForm.ShowDialog() == DialogResult.OK)
            {
                tbSender.Text = orgEditForm.SelectedOrgName;
                DealSpace.OrganizationId = orgEditForm.SelectedOrgId;
                LocalSettings.Instance.LastOrgIdFinder = DealSpace.OrganizationId;
            }
        }

        private bool Verify()
        {
            bool allOk = true;
            string msg = string.Empty;
            
            // Commits the value still being edited in a text box to DealSpace, so the checks below
            // see the latest input.
            bindingSourceDealSpace.EndEdit();

            if (DealSpace.OrganizationId == 0)
            {
                // Messages are concatenated so that every failed check appears in a single message
                // box.
                msg += "Не выбрана организация для дела.\n";
                allOk = false;
            }

            if (string.IsNullOrEmpty(DealSpace.Name))
            {
                msg += "Не заполнено наименование дела.\n";
                allOk = false;
            }

            if (string.IsNullOrEmpty(DealSpace.DealIndex))
            {
                msg += "Не указан индекс дела.\n";
                allOk = false;
            }

            if (!allOk)
            {
                MessageBox.Show(msg, "Проверка значений", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return allOk;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (!Verify())
            {
                return;
            }

            // An Id of 0 marks a row not yet stored, so it is inserted; any other Id is updated.
            if (DealSpace.Id == 0)
            {
                new DealSpaceFactory().SetDealSpace(DealSpace);
            }
            else
            {
                new DealSpaceFactory().UpdateDealSpace(DealSpace);
            }

            // Setting DialogResult closes the modal dialog; the early return above leaves it open
            // for correction.
            DialogResult = DialogResult.OK;
        }
        

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }




        /// <summary>
        /// buttonCancel returns Cancel, and AcceptButton maps Enter to buttonSave, so validation
        /// also runs on Enter.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel2 = new Panel();
            buttonCancel = new Button();
            buttonSave = new Button();
            panel1 = new Panel();
            textBoxIdx = new TextBox();
            textBoxRemark = new TextBox();
            label5 = new Label();
            label1 = new Label();
            label2 = new Label();
            textBoxName = new TextBox();
            label10 = new Label();
            tbSender = new TextBox();
            btnSelectOrg = new Button();
            bindingSourceDealSpace = new BindingSource(components);
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)bindingSourceDealSpace).BeginInit();
            SuspendLayout();
            // 
            // panel2
            // 
            panel2.Controls.Add(buttonCancel);
            panel2.Controls.Add(buttonSave);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 197);
            panel2.Name = "panel2";
            panel2.Size = new Size(740, 41);
            panel2.TabIndex = 2;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(642, 9);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(88, 25);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Отмена";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            buttonSave.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonSave.Location = new Point(548, 9);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(88, 25);
            buttonSave.TabIndex = 0;
            buttonSave.Text = "Сохранить";
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += buttonSave_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(textBoxIdx);
            panel1.Controls.Add(textBoxRemark);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(textBoxName);
            panel1.Controls.Add(label10);
            panel1.Controls.Add(tbSender);
            panel1.Controls.Add(btnSelectOrg);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(740, 197);
            panel1.TabIndex = 3;
            // 
            // textBoxIdx
            // 
            textBoxIdx.Location = new Point(147, 38);
            textBoxIdx.Name = "textBoxIdx";
            textBoxIdx.Size = new Size(157, 20);
            textBoxIdx.TabIndex = 20;
            // 
            // textBoxRemark
            // 
            textBoxRemark.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxRemark.Location = new Point(147, 104);
            textBoxRemark.Multiline = true;
            textBoxRemark.Name = "textBoxRemark";
            textBoxRemark.Size = new Size(583, 61);
            textBoxRemark.TabIndex = 22;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(12, 107);
            label5.Name = "label5";
            label5.Size = new Size(70, 13);
            label5.TabIndex = 24;
            label5.Text = "Примечание";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 67);
            label1.Name = "label1";
            label1.Size = new Size(83, 13);
            label1.TabIndex = 18;
            label1.Text = "Наименование";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 41);
            label2.Name = "label2";
            label2.Size = new Size(72, 13);
            label2.TabIndex = 19;
            label2.Text = "Индекс дела";
            // 
            // textBoxName
            // 
            textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxName.Location = new Point(147, 64);
            textBoxName.MaxLength = 500;
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new Size(583, 20);
            textBoxName.TabIndex = 21;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(12, 15);
            label10.Name = "label10";
            label10.Size = new Size(74, 13);
            label10.TabIndex = 17;
            label10.Text = "Организация";
            // 
            // tbSender
            // 
            tbSender.Location = new Point(147, 12);
            tbSender.Name = "tbSender";
            tbSender.ReadOnly = true;
            tbSender.Size = new Size(292, 20);
            tbSender.TabIndex = 2;
            // 
            // btnSelectOrg
            // 
            btnSelectOrg.Location = new Point(443, 11);
            btnSelectOrg.Name = "btnSelectOrg";
            btnSelectOrg.Size = new Size(27, 21);
            btnSelectOrg.TabIndex = 3;
            btnSelectOrg.Text = "...";
            btnSelectOrg.UseVisualStyleBackColor = true;
            btnSelectOrg.Click += btnSelectOrg_Click;
            // 
            // DealSpaceEditForm
            // 
            AcceptButton = buttonSave;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(740, 238);
            Controls.Add(panel1);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DealSpaceEditForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Сведения о деле";
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)bindingSourceDealSpace).EndInit();
            ResumeLayout(false);

        }
    }
}
