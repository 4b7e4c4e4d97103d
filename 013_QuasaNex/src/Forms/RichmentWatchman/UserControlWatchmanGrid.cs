/*
 * Hosts a single grid whose three columns bind through DataPropertyName to Checked,
 * DocFlowTypeName and DocName. A bound list exposing those properties fills it, and only the check
 * column is editable. Rows are selected whole, one at a time, and users cannot add or delete them.
 */
using System.Windows.Forms;

namespace QuasaNex.Forms.RichmentWatchman
{
    public class UserControlWatchmanGrid : UserControl
    {
        public UserControlWatchmanGrid()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView;
        private DataGridViewCheckBoxColumn ColumnCheck;
        private DataGridViewTextBoxColumn ColumnEdo;
        private DataGridViewTextBoxColumn ColumnDoc;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridView = new DataGridView();
            ColumnCheck = new DataGridViewCheckBoxColumn();
            ColumnEdo = new DataGridViewTextBoxColumn();
            ColumnDoc = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
            SuspendLayout();
            // 
            // dataGridView
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { ColumnCheck, ColumnEdo, ColumnDoc });
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.Location = new System.Drawing.Point(0, 0);
            dataGridView.MultiSelect = false;
            dataGridView.Name = "dataGridView";
            dataGridView.RowHeadersWidth = 25;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.Size = new System.Drawing.Size(690, 441);
            dataGridView.TabIndex = 1;
            // 
            // ColumnCheck
            // 
            ColumnCheck.DataPropertyName = "Checked";
            ColumnCheck.HeaderText = "Выбор";
            ColumnCheck.Name = "ColumnCheck";
            ColumnCheck.Width = 50;
            // 
            // ColumnEdo
            // 
            ColumnEdo.DataPropertyName = "DocFlowTypeName";
            ColumnEdo.HeaderText = "Источник документов";
            ColumnEdo.Name = "ColumnEdo";
            ColumnEdo.ReadOnly = true;
            ColumnEdo.Width = 135;
            // 
            // ColumnDoc
            // 
            ColumnDoc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ColumnDoc.DataPropertyName = "DocName";
            ColumnDoc.HeaderText = "Документ";
            ColumnDoc.Name = "ColumnDoc";
            ColumnDoc.ReadOnly = true;
            ColumnDoc.Resizable = DataGridViewTriState.True;
            ColumnDoc.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // UserControlWatchmanGrid
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(dataGridView);
            Name = "UserControlWatchmanGrid";
            Size = new System.Drawing.Size(690, 441);
            ((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
            ResumeLayout(false);

        }
    }
}
