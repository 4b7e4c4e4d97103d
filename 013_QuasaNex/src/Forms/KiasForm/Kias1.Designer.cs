namespace QuasaNex.Forms.KiasForm
{
    partial class Kias1
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Grid_Docs = new System.Windows.Forms.DataGridView();
            this._doc_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._creation_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._date_sign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dept = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._act_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._act_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._add_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.otozvan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.acc_num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.удалитьДокументИзБДToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_get = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.lbl_wait = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.chk_test_mode = new System.Windows.Forms.CheckBox();
            this.btn_config = new System.Windows.Forms.Button();
            this.btn_get_new_docs = new System.Windows.Forms.Button();
            this.lbl_kol_vo = new System.Windows.Forms.Label();
            this.btn_delete_all = new System.Windows.Forms.Button();
            this.chk_date_create = new System.Windows.Forms.CheckBox();
            this.lbl_s = new System.Windows.Forms.Label();
            this.lbl_po = new System.Windows.Forms.Label();
            this.date_from_create = new System.Windows.Forms.DateTimePicker();
            this.date_to_create = new System.Windows.Forms.DateTimePicker();
            this.chk_date_add = new System.Windows.Forms.CheckBox();
            this.lbl_s_2 = new System.Windows.Forms.Label();
            this.lbl_po_2 = new System.Windows.Forms.Label();
            this.date_from_add = new System.Windows.Forms.DateTimePicker();
            this.date_to_add = new System.Windows.Forms.DateTimePicker();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsButtonEntryNomenc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSplitButtonAutomatic = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.check_headers = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_Docs)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1161, 383);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(148, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "Закрыть";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(12, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(327, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Список документов, полученных из системы КИАС.";
            // 
            // Grid_Docs
            // 
            this.Grid_Docs.AllowUserToAddRows = false;
            this.Grid_Docs.AllowUserToDeleteRows = false;
            this.Grid_Docs.AllowUserToResizeRows = false;
            this.Grid_Docs.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.Grid_Docs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid_Docs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._doc_id,
            this._doc_name,
            this._creation_date,
            this._doc_date,
            this._date_sign,
            this._dept,
            this._act_no,
            this._act_data,
            this._add_data,
            this.otozvan,
            this._doc_type,
            this.acc_num});
            this.Grid_Docs.ContextMenuStrip = this.contextMenuStrip1;
            this.Grid_Docs.Location = new System.Drawing.Point(12, 139);
            this.Grid_Docs.MultiSelect = false;
            this.Grid_Docs.Name = "Grid_Docs";
            this.Grid_Docs.ReadOnly = true;
            this.Grid_Docs.RowHeadersVisible = false;
            this.Grid_Docs.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.Grid_Docs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid_Docs.Size = new System.Drawing.Size(1297, 233);
            this.Grid_Docs.TabIndex = 2;
            this.Grid_Docs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.on_dbl_click_table);
            this.Grid_Docs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.on_mouse_down);
            // 
            // _doc_id
            // 
            this._doc_id.HeaderText = "Id документа";
            this._doc_id.Name = "_doc_id";
            this._doc_id.ReadOnly = true;
            this._doc_id.Width = 210;
            // 
            // _doc_name
            // 
            this._doc_name.HeaderText = "Номер документа";
            this._doc_name.Name = "_doc_name";
            this._doc_name.ReadOnly = true;
            this._doc_name.Width = 130;
            // 
            // _creation_date
            // 
            this._creation_date.HeaderText = "Дата создания";
            this._creation_date.Name = "_creation_date";
            this._creation_date.ReadOnly = true;
            this._creation_date.Width = 112;
            // 
            // _doc_date
            // 
            this._doc_date.HeaderText = "Дата документа";
            this._doc_date.Name = "_doc_date";
            this._doc_date.ReadOnly = true;
            this._doc_date.Width = 112;
            // 
            // _date_sign
            // 
            this._date_sign.HeaderText = "Дата подписи";
            this._date_sign.Name = "_date_sign";
            this._date_sign.ReadOnly = true;
            this._date_sign.Width = 112;
            // 
            // _dept
            // 
            this._dept.HeaderText = "Отдел";
            this._dept.Name = "_dept";
            this._dept.ReadOnly = true;
            this._dept.Width = 40;
            // 
            // _act_no
            // 
            this._act_no.HeaderText = "Статус";
            this._act_no.Name = "_act_no";
            this._act_no.ReadOnly = true;
            this._act_no.Width = 80;
            // 
            // _act_data
            // 
            this._act_data.HeaderText = "Имя файла";
            this._act_data.Name = "_act_data";
            this._act_data.ReadOnly = true;
            this._act_data.Width = 112;
            // 
            // _add_data
            // 
            this._add_data.HeaderText = "Дата добавления";
            this._add_data.Name = "_add_data";
            this._add_data.ReadOnly = true;
            this._add_data.Width = 112;
            // 
            // otozvan
            // 
            this.otozvan.HeaderText = "Отозван";
            this.otozvan.Name = "otozvan";
            this.otozvan.ReadOnly = true;
            this.otozvan.Width = 55;
            // 
            // _doc_type
            // 
            this._doc_type.HeaderText = "Тип документа";
            this._doc_type.Name = "_doc_type";
            this._doc_type.ReadOnly = true;
            // 
            // acc_num
            // 
            this.acc_num.HeaderText = "Номер счета";
            this.acc_num.Name = "acc_num";
            this.acc_num.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.удалитьДокументИзБДToolStripMenuItem,
            this.сохранитьToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(243, 48);
            // 
            // удалитьДокументИзБДToolStripMenuItem
            // 
            this.удалитьДокументИзБДToolStripMenuItem.Name = "удалитьДокументИзБДToolStripMenuItem";
            this.удалитьДокументИзБДToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.удалитьДокументИзБДToolStripMenuItem.Text = "Удалить документ";
            this.удалитьДокументИзБДToolStripMenuItem.Click += new System.EventHandler(this.удалитьДокументИзБДToolStripMenuItem_Click);
            // 
            // сохранитьToolStripMenuItem
            // 
            this.сохранитьToolStripMenuItem.Name = "сохранитьToolStripMenuItem";
            this.сохранитьToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.сохранитьToolStripMenuItem.Text = "Сохранить на диск JSON-файл";
            this.сохранитьToolStripMenuItem.Click += new System.EventHandler(this.сохранитьToolStripMenuItem_Click);
            // 
            // btn_get
            // 
            this.btn_get.Location = new System.Drawing.Point(12, 106);
            this.btn_get.Name = "btn_get";
            this.btn_get.Size = new System.Drawing.Size(146, 27);
            this.btn_get.TabIndex = 3;
            this.btn_get.Text = "Получить список";
            this.btn_get.UseVisualStyleBackColor = true;
            this.btn_get.Visible = false;
            this.btn_get.Click += new System.EventHandler(this.button2_Click);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(164, 106);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(146, 27);
            this.btn_save.TabIndex = 4;
            this.btn_save.Text = "Сохранить в базу данных";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Visible = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // lbl_wait
            // 
            this.lbl_wait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_wait.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.lbl_wait.Location = new System.Drawing.Point(521, 390);
            this.lbl_wait.Name = "lbl_wait";
            this.lbl_wait.Size = new System.Drawing.Size(267, 18);
            this.lbl_wait.TabIndex = 5;
            this.lbl_wait.Text = "---  Загружается список документов  --";
            // 
            // chk_test_mode
            // 
            this.chk_test_mode.AutoSize = true;
            this.chk_test_mode.Location = new System.Drawing.Point(1196, 106);
            this.chk_test_mode.Name = "chk_test_mode";
            this.chk_test_mode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chk_test_mode.Size = new System.Drawing.Size(113, 17);
            this.chk_test_mode.TabIndex = 7;
            this.chk_test_mode.Text = "Тестовый режим";
            this.chk_test_mode.UseVisualStyleBackColor = true;
            this.chk_test_mode.CheckedChanged += new System.EventHandler(this.chk_test_mode_CheckedChanged);
            // 
            // btn_config
            // 
            this.btn_config.Location = new System.Drawing.Point(990, 383);
            this.btn_config.Name = "btn_config";
            this.btn_config.Size = new System.Drawing.Size(156, 28);
            this.btn_config.TabIndex = 8;
            this.btn_config.Text = "Настройки";
            this.btn_config.UseVisualStyleBackColor = true;
            this.btn_config.Click += new System.EventHandler(this.btn_config_Click);
            // 
            // btn_get_new_docs
            // 
            this.btn_get_new_docs.Location = new System.Drawing.Point(12, 384);
            this.btn_get_new_docs.Name = "btn_get_new_docs";
            this.btn_get_new_docs.Size = new System.Drawing.Size(172, 24);
            this.btn_get_new_docs.TabIndex = 9;
            this.btn_get_new_docs.Text = "Получить новые документы";
            this.btn_get_new_docs.UseVisualStyleBackColor = true;
            this.btn_get_new_docs.Click += new System.EventHandler(this.btn_get_new_docs_Click);
            // 
            // lbl_kol_vo
            // 
            this.lbl_kol_vo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_kol_vo.ForeColor = System.Drawing.Color.Black;
            this.lbl_kol_vo.Location = new System.Drawing.Point(190, 389);
            this.lbl_kol_vo.Name = "lbl_kol_vo";
            this.lbl_kol_vo.Size = new System.Drawing.Size(187, 18);
            this.lbl_kol_vo.TabIndex = 5;
            this.lbl_kol_vo.Text = "Документов:";
            // 
            // btn_delete_all
            // 
            this.btn_delete_all.Location = new System.Drawing.Point(334, 386);
            this.btn_delete_all.Name = "btn_delete_all";
            this.btn_delete_all.Size = new System.Drawing.Size(181, 24);
            this.btn_delete_all.TabIndex = 10;
            this.btn_delete_all.Text = "Удалить все документы из БД";
            this.btn_delete_all.UseVisualStyleBackColor = true;
            this.btn_delete_all.Click += new System.EventHandler(this.btn_delete_all_Click);
            // 
            // chk_date_create
            // 
            this.chk_date_create.AutoSize = true;
            this.chk_date_create.Location = new System.Drawing.Point(362, 82);
            this.chk_date_create.Name = "chk_date_create";
            this.chk_date_create.Size = new System.Drawing.Size(106, 17);
            this.chk_date_create.TabIndex = 11;
            this.chk_date_create.Text = "Дата создания:";
            this.chk_date_create.UseVisualStyleBackColor = true;
            this.chk_date_create.CheckedChanged += new System.EventHandler(this.chk_date_create_CheckedChanged);
            // 
            // lbl_s
            // 
            this.lbl_s.AutoSize = true;
            this.lbl_s.Location = new System.Drawing.Point(491, 85);
            this.lbl_s.Name = "lbl_s";
            this.lbl_s.Size = new System.Drawing.Size(13, 13);
            this.lbl_s.TabIndex = 12;
            this.lbl_s.Text = "с";
            // 
            // lbl_po
            // 
            this.lbl_po.AutoSize = true;
            this.lbl_po.Location = new System.Drawing.Point(655, 85);
            this.lbl_po.Name = "lbl_po";
            this.lbl_po.Size = new System.Drawing.Size(19, 13);
            this.lbl_po.TabIndex = 13;
            this.lbl_po.Text = "по";
            // 
            // date_from_create
            // 
            this.date_from_create.Location = new System.Drawing.Point(510, 81);
            this.date_from_create.Name = "date_from_create";
            this.date_from_create.Size = new System.Drawing.Size(139, 20);
            this.date_from_create.TabIndex = 14;
            this.date_from_create.CloseUp += new System.EventHandler(this.date_create_close_up);
            this.date_from_create.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_create_key_press);
            // 
            // date_to_create
            // 
            this.date_to_create.Location = new System.Drawing.Point(680, 82);
            this.date_to_create.Name = "date_to_create";
            this.date_to_create.Size = new System.Drawing.Size(139, 20);
            this.date_to_create.TabIndex = 15;
            this.date_to_create.CloseUp += new System.EventHandler(this.date_create_close_up);
            this.date_to_create.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_create_key_press);
            // 
            // chk_date_add
            // 
            this.chk_date_add.AutoSize = true;
            this.chk_date_add.Location = new System.Drawing.Point(362, 106);
            this.chk_date_add.Name = "chk_date_add";
            this.chk_date_add.Size = new System.Drawing.Size(118, 17);
            this.chk_date_add.TabIndex = 16;
            this.chk_date_add.Text = "Дата добавления:";
            this.chk_date_add.UseVisualStyleBackColor = true;
            this.chk_date_add.CheckedChanged += new System.EventHandler(this.chk_date_add_CheckedChanged);
            // 
            // lbl_s_2
            // 
            this.lbl_s_2.AutoSize = true;
            this.lbl_s_2.Location = new System.Drawing.Point(491, 107);
            this.lbl_s_2.Name = "lbl_s_2";
            this.lbl_s_2.Size = new System.Drawing.Size(13, 13);
            this.lbl_s_2.TabIndex = 17;
            this.lbl_s_2.Text = "с";
            // 
            // lbl_po_2
            // 
            this.lbl_po_2.AutoSize = true;
            this.lbl_po_2.Location = new System.Drawing.Point(655, 110);
            this.lbl_po_2.Name = "lbl_po_2";
            this.lbl_po_2.Size = new System.Drawing.Size(19, 13);
            this.lbl_po_2.TabIndex = 18;
            this.lbl_po_2.Text = "по";
            // 
            // date_from_add
            // 
            this.date_from_add.Location = new System.Drawing.Point(510, 107);
            this.date_from_add.Name = "date_from_add";
            this.date_from_add.Size = new System.Drawing.Size(139, 20);
            this.date_from_add.TabIndex = 19;
            this.date_from_add.CloseUp += new System.EventHandler(this.date_add_close_up);
            this.date_from_add.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_add_key_press);
            // 
            // date_to_add
            // 
            this.date_to_add.Location = new System.Drawing.Point(680, 106);
            this.date_to_add.Name = "date_to_add";
            this.date_to_add.Size = new System.Drawing.Size(139, 20);
            this.date_to_add.TabIndex = 20;
            this.date_to_add.CloseUp += new System.EventHandler(this.date_add_close_up);
            this.date_to_add.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_add_key_press);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButtonEntryNomenc,
            this.toolStripSeparator1,
            this.tsSplitButtonAutomatic,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1321, 38);
            this.toolStrip1.TabIndex = 21;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsButtonEntryNomenc
            // 
            this.tsButtonEntryNomenc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsButtonEntryNomenc.Image = global::QuasaNex.Properties.Resources._63741_alternate_sites_icon__1_;
            this.tsButtonEntryNomenc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonEntryNomenc.Name = "tsButtonEntryNomenc";
            this.tsButtonEntryNomenc.Size = new System.Drawing.Size(244, 35);
            this.tsButtonEntryNomenc.Text = "Распределить по разделам номенклатуры";
            this.tsButtonEntryNomenc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsButtonEntryNomenc.ToolTipText = "Распределить доступные документы КИАС по разделам номенклатуры дел\r\n";
            this.tsButtonEntryNomenc.Click += new System.EventHandler(this.tsButtonEntryNomenc_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // tsSplitButtonAutomatic
            // 
            this.tsSplitButtonAutomatic.CheckOnClick = true;
            this.tsSplitButtonAutomatic.Image = global::QuasaNex.Properties.Resources.CheckBox2_16x16;
            this.tsSplitButtonAutomatic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSplitButtonAutomatic.Name = "tsSplitButtonAutomatic";
            this.tsSplitButtonAutomatic.Size = new System.Drawing.Size(462, 35);
            this.tsSplitButtonAutomatic.Text = "Распределить документы по разделам номенклатуры дел сразу после получения";
            this.tsSplitButtonAutomatic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsSplitButtonAutomatic.ToolTipText = "Распределить документы КИАС по разделам номенклатуры дел сразу после получения";
            this.tsSplitButtonAutomatic.CheckedChanged += new System.EventHandler(this.tsSplitButtonAutomatic_CheckedChanged);
            this.tsSplitButtonAutomatic.CheckStateChanged += new System.EventHandler(this.tsSplitButtonAutomatic_CheckStateChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
            // 
            // check_headers
            // 
            this.check_headers.AutoSize = true;
            this.check_headers.Location = new System.Drawing.Point(362, 54);
            this.check_headers.Name = "check_headers";
            this.check_headers.Size = new System.Drawing.Size(270, 17);
            this.check_headers.TabIndex = 22;
            this.check_headers.Text = "Названия столбцов согласно источнику данных";
            this.check_headers.UseVisualStyleBackColor = true;
            this.check_headers.CheckedChanged += new System.EventHandler(this.check_headers_CheckedChanged);
            // 
            // Kias1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1321, 425);
            this.Controls.Add(this.check_headers);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.date_to_add);
            this.Controls.Add(this.date_from_add);
            this.Controls.Add(this.lbl_po_2);
            this.Controls.Add(this.lbl_s_2);
            this.Controls.Add(this.chk_date_add);
            this.Controls.Add(this.date_to_create);
            this.Controls.Add(this.date_from_create);
            this.Controls.Add(this.lbl_po);
            this.Controls.Add(this.lbl_s);
            this.Controls.Add(this.chk_date_create);
            this.Controls.Add(this.btn_delete_all);
            this.Controls.Add(this.btn_get_new_docs);
            this.Controls.Add(this.btn_config);
            this.Controls.Add(this.chk_test_mode);
            this.Controls.Add(this.lbl_kol_vo);
            this.Controls.Add(this.lbl_wait);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_get);
            this.Controls.Add(this.Grid_Docs);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Kias1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Входящие документы из КИАС";
            this.Load += new System.EventHandler(this.Kias1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Grid_Docs)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView Grid_Docs;
        private System.Windows.Forms.Button btn_get;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Label lbl_wait;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.CheckBox chk_test_mode;
        private System.Windows.Forms.Button btn_config;
        private System.Windows.Forms.Button btn_get_new_docs;
        private System.Windows.Forms.Label lbl_kol_vo;
        private System.Windows.Forms.Button btn_delete_all;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem удалитьДокументИзБДToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сохранитьToolStripMenuItem;
        private System.Windows.Forms.CheckBox chk_date_create;
        private System.Windows.Forms.Label lbl_s;
        private System.Windows.Forms.Label lbl_po;
        private System.Windows.Forms.DateTimePicker date_from_create;
        private System.Windows.Forms.DateTimePicker date_to_create;
        private System.Windows.Forms.CheckBox chk_date_add;
        private System.Windows.Forms.Label lbl_s_2;
        private System.Windows.Forms.Label lbl_po_2;
        private System.Windows.Forms.DateTimePicker date_from_add;
        private System.Windows.Forms.DateTimePicker date_to_add;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsButtonEntryNomenc;
        private System.Windows.Forms.CheckBox check_headers;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn _creation_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn _date_sign;
        private System.Windows.Forms.DataGridViewTextBoxColumn _dept;
        private System.Windows.Forms.DataGridViewTextBoxColumn _act_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn _act_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn _add_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn otozvan;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn acc_num;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsSplitButtonAutomatic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
