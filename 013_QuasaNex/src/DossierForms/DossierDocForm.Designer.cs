using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Core.AlteredControl;

namespace QuasaNex.DossierForms
{
    // The controls the document card's code uses, in a plain layout
    // (requisites on top, the files grid in the middle, nomenclature/tags/linked documents and the buttons below).
    public partial class DossierDocForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            mediaListBindingSource = new BindingSource(components);
            dossierRowBindingSource = new BindingSource(components);
            bindingSourceTag = new BindingSource(components);
            bindingSourceAssocDoc = new BindingSource(components);
            toolTip1 = new ToolTip(components);
            contextMenuStrip1 = new ContextMenuStrip(components);
            panelDossier = new TopPanel { Dock = DockStyle.Top, Height = 300 };
            label1 = new Label { Text = "Наименование" }; textBoxName = new TextBox();
            label2 = new Label { Text = "Примечание" }; textBoxNote = new TextBox();
            label3 = new Label { Text = "Дата загрузки" }; dateTimePickerStart = new DateTimePicker();
            label4 = new Label { Text = "Дата подписи" }; dateTimePickerSign = new DateTimePickerClientEdo();
            label5 = new Label { Text = "Организация" }; tbSender = new TextBox(); btnSelectOrg = new Button { Text = "..." };
            label6 = new Label { Text = "Контрагент" }; tbCounter = new TextBox(); btnSelectCounter = new Button { Text = "..." };
            label7 = new Label { Text = "Место хранения" }; textBoxPlacement = new TextBox();
            label8 = new Label { Text = "Источник" }; comboBoxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            label9 = new Label { Text = "Тип документа" }; comboBoxDocType = new ComboBox();
            label10 = new Label { Text = "Номер / дата" }; textBoxDocNum = new TextBox(); dateTimePickerDocDate = new DateTimePickerClientEdo();
            label11 = new Label { Text = "Направление" };
            comboBoxDirection = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            comboBoxDirection.Items.AddRange(new object[] { "Не определено", "Входящий", "Исходящий", "Внутренний" });
            label12 = new Label { Text = "Подразделение" }; comboBoxDepart = new ComboBox();
            labelDocFunction = new Label { Text = "Функция" }; textBoxDocFunction = new TextBox { ReadOnly = true };
            label19 = new Label { Text = "Загружен" }; textBoxLoadDate = new TextBox { ReadOnly = true };
            label20 = new Label { Text = "Пользователь" }; textBoxLoadUser = new TextBox { ReadOnly = true };
            textBox1 = new TextBox { Visible = false };
            checkBoxAutoName = new CheckBox { Text = "Автоназвание", AutoSize = true };
            checkBoxVerified = new CheckBox { Text = "Проверен", AutoSize = true };
            checkBoxArchive = new CheckBox { Text = "Архивный", AutoSize = true, Enabled = false };
            labelArchive = new Label { AutoSize = true };
            labelIsInnerText = new Label { Size = new Size(32, 32), Text = "" };
            buttonScheme = new Button { Text = "Схема", AutoSize = true };
            var rows = new (Label, Control[])[] {
                (label1, new Control[] { textBoxName, checkBoxAutoName }), (label9, new Control[] { comboBoxDocType }),
                (label10, new Control[] { textBoxDocNum, dateTimePickerDocDate }), (label5, new Control[] { tbSender, btnSelectOrg }),
                (label6, new Control[] { tbCounter, btnSelectCounter }), (label11, new Control[] { comboBoxDirection, checkBoxVerified }),
                (label8, new Control[] { comboBoxType, checkBoxArchive }), (label12, new Control[] { comboBoxDepart, labelArchive }),
                (label4, new Control[] { dateTimePickerSign, labelDocFunction, textBoxDocFunction }),
                (label2, new Control[] { textBoxNote }), (label7, new Control[] { textBoxPlacement, buttonScheme }),
                (label19, new Control[] { textBoxLoadDate, label3, dateTimePickerStart, label20, textBoxLoadUser, labelIsInnerText }) };
            for (int i = 0; i < rows.Length; i++)
            {
                var (label, controls) = rows[i];
                label.SetBounds(8, 10 + i * 24, 110, 20);
                panelDossier.Controls.Add(label);
                int x = 120;
                foreach (var c in controls)
                {
                    int w = c is Button ? 30 : c is CheckBox || c is Label ? 110 : controls.Length == 1 ? 560 : 220;
                    c.SetBounds(x, 8 + i * 24, w, 22);
                    x += w + 6;
                    panelDossier.Controls.Add(c);
                }
            }
            panelDossier.Controls.Add(textBox1);
            textBoxName.DataBindings.Add("Text", dossierRowBindingSource, "Name", true);
            textBoxNote.DataBindings.Add("Text", dossierRowBindingSource, "Note", true);
            textBoxPlacement.DataBindings.Add("Text", dossierRowBindingSource, "Placement", true);
            textBoxDocNum.DataBindings.Add("Text", dossierRowBindingSource, "DocNum", true);
            textBoxDocFunction.DataBindings.Add("Text", dossierRowBindingSource, "DocFunction", true);
            checkBoxVerified.DataBindings.Add("Checked", dossierRowBindingSource, "Verification", true);

            toolStripButtons = new ToolStrip { Dock = DockStyle.Top };
            toolStripButtonMetaData = new ToolStripDropDownButton("Метаданные");
            ToolStripMenuItemCreateMetadata = new ToolStripMenuItem("Сформировать метаданные");
            ToolStripMenuItemViewMetadata = new ToolStripMenuItem("Просмотреть метаданные");
            toolStripButtonMetaData.DropDownItems.AddRange(new ToolStripItem[] { ToolStripMenuItemCreateMetadata, ToolStripMenuItemViewMetadata });
            tsddbNomenclature = new ToolStripDropDownButton("Номенклатура");
            ToolStripMenuItemAddNomenc = new ToolStripMenuItem("Добавить в номенклатуру");
            tsddbNomenclature.DropDownItems.Add(ToolStripMenuItemAddNomenc);
            tsbTags = new ToolStripButton("Теги");
            toolStripButtons.Items.AddRange(new ToolStripItem[] { toolStripButtonMetaData, tsddbNomenclature, tsbTags });

            groupBoxGrid = new GroupBox { Text = "Файлы документа", Dock = DockStyle.Fill };
            toolStripFiles = new ToolStrip { Dock = DockStyle.Top };
            toolStripButtonAdd = new ToolStripButton("Добавить файлы");
            toolStripDropDownButton1 = new ToolStripDropDownButton("Выгрузить");
            toolStripMenuItemAll = new ToolStripMenuItem("Все файлы") { Name = "toolStripMenuItemAll" };
            toolStripMenuItemSelected = new ToolStripMenuItem("Выделенные файлы") { Name = "toolStripMenuItemSelected" };
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItemAll, toolStripMenuItemSelected });
            toolStripButtonRemove = new ToolStripButton("Удалить файлы");
            toolStripFiles.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripDropDownButton1, toolStripButtonRemove });
            dataGridViewFiles = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, ContextMenuStrip = contextMenuStrip1 };
            ColumnImage = new DataGridViewImageColumn { HeaderText = "", Width = 24 };
            fileNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn { DataPropertyName = "DisplayFileName", HeaderText = "Файл", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            FileType = new DataGridViewTextBoxColumn { DataPropertyName = "FileType", HeaderText = "Вид файла", Width = 200 };
            contentTypeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn { DataPropertyName = "ContentType", HeaderText = "Тип", Width = 60 };
            dataGridViewFiles.Columns.AddRange(ColumnImage, fileNameDataGridViewTextBoxColumn, FileType, contentTypeDataGridViewTextBoxColumn);
            dataGridViewFiles.DataSource = mediaListBindingSource;
            groupBoxGrid.Controls.Add(dataGridViewFiles);
            groupBoxGrid.Controls.Add(toolStripFiles);

            groupBoxExt = new GroupBox { Text = "Дополнительно", Dock = DockStyle.Bottom, Height = 170 };
            buttonExpand = new Button { Text = "▲", Dock = DockStyle.Right, Width = 24 };
            tabControlExt = new TabControl { Dock = DockStyle.Fill };
            tabPageExtend = new TabPage("Номенклатура и исполнитель");
            label16 = new Label { Text = "Номенклатура", Bounds = new Rectangle(8, 10, 110, 20) };
            textBoxNomencIdx = new TextBox { ReadOnly = true, Bounds = new Rectangle(120, 8, 300, 22) };
            buttonNomencAdd = new Button { Text = "+", Bounds = new Rectangle(426, 7, 30, 24) };
            buttonNomencRemove = new Button { Text = "-", Bounds = new Rectangle(460, 7, 30, 24) };
            label17 = new Label { Text = "Исполнитель", Bounds = new Rectangle(8, 40, 110, 20) };
            comboBoxUserChange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(120, 38, 300, 22) };
            buttonUserChange = new Button { Text = "Сменить", Bounds = new Rectangle(426, 37, 80, 24) };
            label18 = new Label { Text = "Срок хранения", Bounds = new Rectangle(8, 70, 110, 20) };
            dateTimePickerLimitDate = new DateTimePickerClientEdo { Bounds = new Rectangle(120, 68, 200, 22) };
            tabPageExtend.Controls.AddRange(new Control[] { label16, textBoxNomencIdx, buttonNomencAdd, buttonNomencRemove, label17, comboBoxUserChange, buttonUserChange, label18, dateTimePickerLimitDate });
            tabPageTag = new TabPage("Теги");
            dataGridViewTag = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false };
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn { DataPropertyName = "TagName", HeaderText = "Тег", Width = 250 };
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn { DataPropertyName = "TagValue", HeaderText = "Значение", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            dataGridViewTag.Columns.AddRange(dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2);
            dataGridViewTag.DataSource = bindingSourceTag;
            tabPageTag.Controls.Add(dataGridViewTag);
            tabPageAssocDoc = new TabPage("Связанные документы");
            dataGridViewAssocDoc = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn { DataPropertyName = "DocName", HeaderText = "Документ", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn { DataPropertyName = "Docdate", HeaderText = "Дата", Width = 120 };
            dataGridViewAssocDoc.Columns.AddRange(dataGridViewTextBoxColumn3, dataGridViewTextBoxColumn4);
            dataGridViewAssocDoc.DataSource = bindingSourceAssocDoc;
            tabPageAssocDoc.Controls.Add(dataGridViewAssocDoc);
            tabControlExt.TabPages.AddRange(new[] { tabPageExtend, tabPageTag, tabPageAssocDoc });
            groupBoxExt.Controls.Add(tabControlExt);
            groupBoxExt.Controls.Add(buttonExpand);

            panelAppend = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            buttonSave = new Button { Text = "Сохранить", Bounds = new Rectangle(8, 8, 100, 26) };
            btnClose = new Button { Text = "Закрыть", Bounds = new Rectangle(114, 8, 100, 26), DialogResult = DialogResult.Cancel };
            panelAppend.Controls.AddRange(new Control[] { buttonSave, btnClose });
            statusStrip1 = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            statusStrip1.Items.Add(toolStripStatusLabel1);

            Controls.Add(groupBoxGrid);
            Controls.Add(groupBoxExt);
            Controls.Add(panelAppend);
            Controls.Add(toolStripButtons);
            Controls.Add(panelDossier);
            Controls.Add(statusStrip1);
            ClientSize = new Size(960, 720);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Документ";

            Load += DossierEdit_Load;
            FormClosing += DossierNewEdit_FormClosing;
            panelDossier.Paint += panelDossier_Paint;
            textBoxName.KeyUp += textBoxName_KeyUp;
            comboBoxDocType.SelectedIndexChanged += comboBoxDocType_SelectedIndexChanged;
            comboBoxDocType.KeyPress += comboBoxDoc_KeyPress;
            textBoxDocNum.Validated += textBoxDocNum_Validated;
            checkBoxAutoName.CheckedChanged += checkBoxAutoName_CheckedChanged;
            dossierRowBindingSource.CurrentItemChanged += dossierRowBindingSource_CurrentItemChanged;
            btnSelectOrg.Click += btnSelectOrg_Click;
            btnSelectCounter.Click += btnSelectCounter_Click;
            tbSender.KeyDown += tbSender_KeyDown;
            tbCounter.KeyDown += tbCounter_KeyDown;
            comboBoxDepart.KeyDown += comboBoxDepart_KeyDown;
            dateTimePickerSign.KeyDown += dateTimePickerEnd_KeyDown;
            dateTimePickerSign.ValueChanged += dateTimePickerEnd_ValueChanged;
            dateTimePickerLimitDate.KeyUp += dateTimePickerLimitDate_KeyUp;
            dateTimePickerLimitDate.KeyDown += dateTimePickerLimitDate_KeyDown;
            buttonScheme.Click += buttonScheme_Click;
            buttonSave.Click += buttonSave_Click;
            btnClose.Click += button1_Click;
            toolStripButtonAdd.Click += buttonAppend_Click;
            toolStripButtonRemove.Click += buttonRemove_Click;
            toolStripDropDownButton1.Click += ButtonUpload_Click;
            toolStripMenuItemAll.Click += toolStripMenuItem1_Click;
            toolStripMenuItemSelected.Click += toolStripMenuItem1_Click;
            ToolStripMenuItemCreateMetadata.Click += ToolStripMenuItemCreateMetadata_Click;
            ToolStripMenuItemViewMetadata.Click += ToolStripMenuItemViewMetadata_Click;
            ToolStripMenuItemAddNomenc.Click += ToolStripMenuItemAddNomenc_Click;
            tsbTags.Click += tsbTags_Click;
            dataGridViewFiles.CellMouseDown += dataGridViewFiles_CellMouseDown;
            dataGridViewFiles.CellMouseDoubleClick += dataGridView1_CellMouseDoubleClick;
            dataGridViewFiles.CellContentDoubleClick += dataGridView1_CellContentDoubleClick;
            dataGridViewFiles.CellMouseClick += dataGridView1_CellMouseClick;
            dataGridViewFiles.CellFormatting += dataGridViewFiles_CellFormatting;
            dataGridViewFiles.KeyDown += dataGridViewFiles_KeyDown;
            buttonNomencAdd.Click += buttonNomencAdd_Click;
            buttonNomencRemove.Click += buttonNomencRemove_Click;
            buttonUserChange.Click += buttonUserChange_Click;
            buttonExpand.Click += buttonExpand_Click;
            dataGridViewTag.CellContextMenuStripNeeded += dataGridViewTag_CellContextMenuStripNeeded;
            dataGridViewTag.CellFormatting += dataGridViewTag_CellFormatting_1;
            dataGridViewAssocDoc.CellContextMenuStripNeeded += dataGridViewAssocDoc_CellContextMenuStripNeeded;
            dataGridViewAssocDoc.CellMouseDoubleClick += dataGridViewAssocDoc_CellMouseDoubleClick;
        }
    }
}
