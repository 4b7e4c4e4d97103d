/*
 * Shows a dialog with the given department names, all checked and sorted, and saves the checked
 * names as departments of one organization. The constructor stores the names and the organization
 * id, then Init fills the list. The Add button asks for confirmation and then calls AppendDeps.
 * AppendDeps builds an alias from each name, writes one record per name through
 * GeneralDepartmentFactory and reports how many writes returned a positive result. The form stays
 * open afterwards; only the Close button, which is the cancel button, closes it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RalleRo.Data.Factories.Department;
using QuasaNex.Domain.Items.DocumentType;

namespace QuasaNex.Forms.NsiForms.Department
{
    public class DepartmentAddForm : Form
    {
        /// <summary>
        /// Becomes the SubjectId of every department record that AppendDeps creates.
        /// </summary>
        private readonly int orgId;
        private IContainer components = null;

        private Panel panel1;
        private CheckedListBox checkedListBoxDeps;
        private Panel panel2;
        private Button buttonClose;
        private Button buttonAdd;

        public string[] DepNames { get; }


        /// <summary>
        /// Конструктор формы
        /// </summary>
        /// <param name="depNames">Список наименований подразделений для добавления</param>
        /// <param name="orgId">Идентификатор организации, создавшей подразделения</param>
        public DepartmentAddForm(string[] depNames, int orgId)
        {
            InitializeComponent();

            this.DepNames = depNames;
            this.orgId = orgId;

            this.Init();
        }


        /// <summary>
        /// Инициализация формы
        /// </summary>
        private void Init()
        {
            // The names are sorted before display, and a duplicate name appears twice. Passing
            // true adds each name already checked, so by default everything is selected for
            // adding.
            foreach (var dep in this.DepNames.OrderBy(o => o))
            {
                checkedListBoxDeps.Items.Add(dep, true);
            }
        }

        /// <summary>
        /// Событие - нажатие кнопки добавления подразделений в справочник
        /// </summary>
        /// <param name="sender">Прототип</param>
        /// <param name="e">Пустое событиее</param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves the dialog without writing anything.
            if (MessageBox.Show(@"Добавить в справочник подразделений выбранные элементы?", @"Добавление подразделений", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            this.AppendDeps();
        }


        /// <summary>
        /// Добавление подразделений в справочник
        /// </summary>
        private void AppendDeps()
        {
            var checkedList = checkedListBoxDeps.CheckedItems.Cast<string>();

            int countResult = 0;

            foreach (var item in checkedList)
            {
                // The name is split on digits, whitespace, dots and commas. Each part longer than
                // three characters that does not start with "(" adds its upper-cased first letter.
                // For example, "Sales and Marketing Dept. (North)" gives Sales, and, Marketing,
                // Dept, an empty part and (North), so the alias is "SMD". A name with no
                // qualifying part gets an empty alias.
                var parts = Regex.Split(item, @"\d|\s|\.|,");
                var alias = parts.Aggregate(string.Empty, (o, a) =>
                {
                    if (a.Length > 3 && !a.StartsWith("("))
                        o += a.First().ToString().ToUpper();
                    return o;
                });

                var factory = new GeneralDepartmentFactory();

                // Only calls that return a value above zero count toward the total shown to the
                // user.
                if (factory.SetDepartment(new GeneralDepart{Name = item, SubjectId = this.orgId, Alias = alias}) > 0)
                {
                    countResult++;
                }
            }

            MessageBox.Show($@"Добавлено в справочник подразделений: {countResult}", @"Добавление подразделений",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// отслеживание выделения подразделений для добавления
        /// </summary>
        /// <param name="sender">прототип</param>
        /// <param name="e">Пустое событие</param>
        private void checkedListBoxDeps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables Add while at least one item is checked, using the count read when the list
            // selection changes.
            buttonAdd.Enabled = checkedListBoxDeps.CheckedItems.Count > 0;
        }

        /// <summary>
        /// Очистка всех используемых ресурсов.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkedListBoxDeps = new System.Windows.Forms.CheckedListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkedListBoxDeps);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 413);
            this.panel1.TabIndex = 0;
            // 
            // checkedListBoxDeps
            // 
            this.checkedListBoxDeps.CheckOnClick = true;
            this.checkedListBoxDeps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxDeps.FormattingEnabled = true;
            this.checkedListBoxDeps.Location = new System.Drawing.Point(0, 0);
            this.checkedListBoxDeps.Name = "checkedListBoxDeps";
            this.checkedListBoxDeps.Size = new System.Drawing.Size(800, 413);
            this.checkedListBoxDeps.TabIndex = 0;
            this.checkedListBoxDeps.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxDeps_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonClose);
            this.panel2.Controls.Add(this.buttonAdd);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 413);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(800, 37);
            this.panel2.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(713, 6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(632, 6);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Добавить";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // DepartmentAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DepartmentAddForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Добавление подразделений в справочник";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
