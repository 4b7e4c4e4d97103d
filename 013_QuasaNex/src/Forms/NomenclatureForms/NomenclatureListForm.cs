/*
 * Shows the nomenclature list from NomenclatureFactory in a read-only grid and works in one of two
 * modes. In Simple mode the add, edit and remove buttons change entries through
 * NomenclatureEditForm or the factory, then reload the whole list. In Selection mode only the
 * select button shows, and closing the window leaves SelectedRow for the caller to read.
 * SelectionChanged keeps SelectedRow in step with the grid's current row. A right-click menu on a
 * cell attaches document ids read from the clipboard to that row, or opens a view of its
 * documents.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using QuasaNex.Domain.Items.Nomenclature;

namespace QuasaNex.Forms.NomenclatureForms
{
    public class NomenclatureListForm : Form
    {
        private IContainer components;
        private StatusStrip statusStrip1;
        private ToolStrip toolStrip1;
        private Panel panel1;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripButton toolStripButtonEdit;
        private ToolStripButton toolStripButtonRemove;
        private DataGridView dataGridViewNomen;
        private BindingSource bindingSourceNomen;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonSelect;

        /// <summary>
        /// Null when the grid has no current row, for example when the list is empty.
        /// </summary>
        public NomenclatureRow SelectedRow { get; set; }

        public NomencViewMode ViewMode { get; }

        public NomenclatureListForm(NomencViewMode viewMode = NomencViewMode.Simple)
        {
            InitializeComponent();
            // This must be set before InitData runs, because InitData uses it to choose which
            // toolbar buttons are visible.
            ViewMode = viewMode;
            InitData();
        }

        private void InitData()
        {
            toolStripButtonSelect.Visible = ViewMode == NomencViewMode.Selection;
            toolStripButtonAdd.Visible = ViewMode == NomencViewMode.Simple;
            toolStripButtonEdit.Visible = ViewMode == NomencViewMode.Simple;
            toolStripButtonRemove.Visible = ViewMode == NomencViewMode.Simple;

            dataGridViewNomen.AutoGenerateColumns = false;
            // Each call fetches a new list and binds the grid to that list directly, so after any
            // change every row is reloaded and the current position goes back to the grid's
            // default.
            bindingSourceNomen.DataSource = new NomenclatureFactory().FetchNomenclatureList();
            dataGridViewNomen.DataSource = bindingSourceNomen.DataSource;
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            // Id 0 is passed here, where editing passes the Id of an existing row.
            var f = new NomenclatureEditForm(0);
            if (f.ShowDialog() == DialogResult.OK)
            {
                InitData();
            }
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            UpdateRow();
        }

        private void UpdateRow()
        {
            // With no current row, for example on an empty grid, nothing is opened.
            if (dataGridViewNomen.CurrentRow == null)
            {
                return;
            }

            var id = (dataGridViewNomen.CurrentRow.DataBoundItem as NomenclatureRow).Id;
            var f = new NomenclatureEditForm(id);
            if (f.ShowDialog() == DialogResult.OK)
            {
                InitData();
            }
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewNomen.CurrentRow == null)
            {
                return;
            }

            var row = dataGridViewNomen.CurrentRow.DataBoundItem as NomenclatureRow;
            // If removal fails, the factory's message is shown, and the list is reloaded either
            // way.
            var flag = new NomenclatureFactory().RemoveNomenclature(row.Id, out var errMsg);
            if (!flag)
            {
                MessageBox.Show(errMsg, "Удаление номенклатуры", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            InitData();
        }

        private void dataGridViewNomen_DoubleClick(object sender, EventArgs e)
        {
            // In Selection mode, closing is enough, because SelectedRow was already set when the
            // clicked row became current.
            if (ViewMode == NomencViewMode.Simple)
            {
                UpdateRow();
                return;
            }

            if (ViewMode == NomencViewMode.Selection)
            {
                Close();
            }
        }

        private void dataGridViewNomen_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Returns true only if the clipboard text splits on ';' into parts that all parse as long.
        /// For "12;34;" the empty last part is dropped and the result is true, while "12;x" makes
        /// long.Parse throw and gives false. Empty clipboard text has no parts, so it also gives
        /// true.
        /// </summary>
        private bool HasDataInClipboad()
        {
            try
            {
                Clipboard.GetText()
                    .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new System.Collections.Generic.List<long>(), (o, a) =>
                    {
                        o.Add(long.Parse(a));
                        return o;
                    });

                return true;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        private void dataGridViewNomen_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // A negative RowIndex means the column header, which gets no menu. Otherwise the
            // clicked row is made current, so both menu handlers, which read CurrentRow, act on
            // it. A row-header click (ColumnIndex -1) falls back to column 0.
            if (e.RowIndex < 0)
            {
                return;
            }

            (sender as DataGridView).CurrentCell = (sender as DataGridView).Rows[e.RowIndex].Cells[Math.Max(e.ColumnIndex, 0)];
            var mnuStrip = new ContextMenuStrip();
            // Enabled is worked out anew each time the menu is built, so it reflects the clipboard
            // at the moment of the right-click.
            var mnuItem = new ToolStripMenuItem("Добавить документы в номенклатуру из буфера обмена")
            {
                Enabled = HasDataInClipboad()
            };
            mnuItem.Click += MenuItemAddFromClipboard_Click;

            var mnuItem2 = new ToolStripMenuItem("Просмотреть документы номентклатуры дел");
            mnuItem2.Click += viewDocs_Click;

            mnuStrip.Items.AddRange(new ToolStripItem[] { mnuItem, mnuItem2 });
            e.ContextMenuStrip = mnuStrip;
        }

        private void viewDocs_Click(object sender, EventArgs e)
        {
            // Opens a modal view of the current row, which the context menu handler has already
            // moved to the clicked row.
            var f = new NomenclatureDocViewForm(this.dataGridViewNomen.CurrentRow.DataBoundItem as NomenclatureRow);
            f.ShowDialog();
        }

        private void MenuItemAddFromClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                var text = Clipboard.GetText();
                // The parsing is the same as in HasDataInClipboad. A part that is not a number
                // throws here, before the loop, so nothing is stored.
                var ids = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new System.Collections.Generic.List<long>(), (o, a) =>
                    {
                        o.Add(long.Parse(a));
                        return o;
                    })
                    .ToArray();

                // This is the row that was right-clicked, because opening the menu made it
                // current.
                var id = (dataGridViewNomen.CurrentRow.DataBoundItem as NomenclatureRow).Id;
                var nomenclatureFactory = new NomenclatureStoryFactory();
                // Each document is stored in a separate call. If one call throws, the ones before
                // it stay stored, the rest are skipped and the error is shown.
                foreach (var docId in ids)
                {
                    // The link records the current user's id, and the remark includes the user's
                    // name.
                    nomenclatureFactory.SetNomenclature(new NomenclatureStoryRow()
                    {
                        DocFlowId = docId,
                        NomenclatureId = id,
                        UserId = SecContext.Obj.CurrentUser.UserId,
                        Remark = "Добавлено из буфера обмена пользователем: " + SecContext.Obj.CurrentUser.UserName
                    });
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Добавление документов в номенклатуру", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void dataGridViewNomen_SelectionChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including the ones caused by rebinding in InitData.
            SelectedRow = dataGridViewNomen.CurrentRow == null
                ? null
                : dataGridViewNomen.CurrentRow.DataBoundItem as NomenclatureRow;
        }

        /// <summary>
        /// Wired to the select button. It only closes the form, and the caller reads SelectedRow
        /// afterwards.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns bindingSourceNomen, so disposing components also disposes it.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each column's DataPropertyName names the NomenclatureRow property it shows. Because
        /// InitData turns off AutoGenerateColumns, the grid shows only these nine columns.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var alternatingRowsStyle = new DataGridViewCellStyle();
            var columnHeadersStyle = new DataGridViewCellStyle();
            var rowHeadersStyle = new DataGridViewCellStyle();
            statusStrip1 = new StatusStrip();
            toolStrip1 = new ToolStrip();
            toolStripButtonAdd = new ToolStripButton();
            toolStripButtonEdit = new ToolStripButton();
            toolStripButtonRemove = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripButtonSelect = new ToolStripButton();
            panel1 = new Panel();
            dataGridViewNomen = new DataGridView();
            Column9 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewTextBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            Column7 = new DataGridViewTextBoxColumn();
            Column8 = new DataGridViewTextBoxColumn();
            bindingSourceNomen = new BindingSource(components);
            toolStrip1.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)dataGridViewNomen).BeginInit();
            ((ISupportInitialize)bindingSourceNomen).BeginInit();
            SuspendLayout();

            statusStrip1.Location = new Point(0, 499);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(1126, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";

            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripButtonEdit, toolStripButtonRemove, toolStripSeparator1, toolStripButtonSelect });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(1126, 54);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";

            toolStripButtonAdd.Image = global::QuasaNex.Properties.Resources.Add_32x32;
            toolStripButtonAdd.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonAdd.ImageTransparentColor = Color.Magenta;
            toolStripButtonAdd.Name = "toolStripButtonAdd";
            toolStripButtonAdd.Size = new Size(63, 51);
            toolStripButtonAdd.Text = "Добавить";
            toolStripButtonAdd.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonAdd.Click += toolStripButtonAdd_Click;

            toolStripButtonEdit.Image = global::QuasaNex.Properties.Resources.Edit_32x32;
            toolStripButtonEdit.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonEdit.ImageTransparentColor = Color.Magenta;
            toolStripButtonEdit.Name = "toolStripButtonEdit";
            toolStripButtonEdit.Size = new Size(65, 51);
            toolStripButtonEdit.Text = "Изменить";
            toolStripButtonEdit.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonEdit.Click += toolStripButtonEdit_Click;

            toolStripButtonRemove.Image = global::QuasaNex.Properties.Resources.Delete_32x32;
            toolStripButtonRemove.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonRemove.ImageTransparentColor = Color.Magenta;
            toolStripButtonRemove.Name = "toolStripButtonRemove";
            toolStripButtonRemove.Size = new Size(55, 51);
            toolStripButtonRemove.Text = "Удалить";
            toolStripButtonRemove.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonRemove.Click += toolStripButtonRemove_Click;

            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 54);

            toolStripButtonSelect.Image = global::QuasaNex.Properties.Resources.CheckBox2_32x32;
            toolStripButtonSelect.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonSelect.ImageTransparentColor = Color.Magenta;
            toolStripButtonSelect.Name = "toolStripButtonSelect";
            toolStripButtonSelect.Size = new Size(58, 51);
            toolStripButtonSelect.Text = "Выбрать";
            toolStripButtonSelect.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonSelect.Click += toolStripButton1_Click;

            panel1.Controls.Add(dataGridViewNomen);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 54);
            panel1.Name = "panel1";
            panel1.Size = new Size(1126, 445);
            panel1.TabIndex = 2;

            dataGridViewNomen.AllowUserToAddRows = false;
            dataGridViewNomen.AllowUserToDeleteRows = false;
            alternatingRowsStyle.BackColor = SystemColors.GradientInactiveCaption;
            dataGridViewNomen.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            dataGridViewNomen.BackgroundColor = SystemColors.Control;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewNomen.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            dataGridViewNomen.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewNomen.Columns.AddRange(new DataGridViewColumn[] { Column9, Column3, Column1, Column2, Column4, Column5, Column6, Column7, Column8 });
            dataGridViewNomen.Dock = DockStyle.Fill;
            dataGridViewNomen.Location = new Point(0, 0);
            dataGridViewNomen.Name = "dataGridViewNomen";
            dataGridViewNomen.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewNomen.RowHeadersDefaultCellStyle = rowHeadersStyle;
            dataGridViewNomen.RowHeadersWidth = 25;
            dataGridViewNomen.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewNomen.Size = new Size(1126, 445);
            dataGridViewNomen.TabIndex = 0;
            dataGridViewNomen.CellContextMenuStripNeeded += dataGridViewNomen_CellContextMenuStripNeeded;
            dataGridViewNomen.SelectionChanged += dataGridViewNomen_SelectionChanged;
            dataGridViewNomen.DoubleClick += dataGridViewNomen_DoubleClick;
            dataGridViewNomen.MouseClick += dataGridViewNomen_MouseClick;

            Column9.DataPropertyName = "DisplayOrgName";
            Column9.FillWeight = 130f;
            Column9.HeaderText = "Моя организация";
            Column9.Name = "Column9";
            Column9.ReadOnly = true;
            Column9.Width = 130;

            Column3.DataPropertyName = "DisplayDepartName";
            Column3.FillWeight = 130f;
            Column3.HeaderText = "Подразделение";
            Column3.Name = "Column3";
            Column3.ReadOnly = true;
            Column3.Width = 130;

            Column1.DataPropertyName = "Name";
            Column1.HeaderText = "Наименование";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Width = 250;

            Column2.DataPropertyName = "IndexNmc";
            Column2.HeaderText = "Индекс номенклатуры";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;

            Column4.DataPropertyName = "KindName";
            Column4.HeaderText = "Вид номенклатуры";
            Column4.Name = "Column4";
            Column4.ReadOnly = true;
            Column4.Width = 150;

            Column5.DataPropertyName = "BeginDate";
            Column5.HeaderText = "Дата начала действия";
            Column5.Name = "Column5";
            Column5.ReadOnly = true;
            Column5.Width = 90;

            Column6.DataPropertyName = "EndDate";
            Column6.HeaderText = "Дата окончания действия";
            Column6.Name = "Column6";
            Column6.ReadOnly = true;
            Column6.Width = 90;

            Column7.DataPropertyName = "StorageDate";
            Column7.HeaderText = "Дата окончания хранения документов";
            Column7.Name = "Column7";
            Column7.ReadOnly = true;
            Column7.Width = 90;

            Column8.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Column8.DataPropertyName = "Remark";
            Column8.HeaderText = "Примечание";
            Column8.Name = "Column8";
            Column8.ReadOnly = true;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1126, 521);
            Controls.Add(panel1);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Name = "NomenclatureListForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Разделы номенклатуры дел";
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)dataGridViewNomen).EndInit();
            ((ISupportInitialize)bindingSourceNomen).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
