namespace QuasaNex.Forms.KiasForm
{
    partial class KE_List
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
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.lbl_choose_cert = new System.Windows.Forms.Label();
            this.lbl_choose_account = new System.Windows.Forms.Label();
            this.btn_auth = new System.Windows.Forms.Button();
            this.btn_load_docs = new System.Windows.Forms.Button();
            this.grid_docs = new System.Windows.Forms.DataGridView();
            this._select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._nomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._tip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._period = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._send_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._change_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._do_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.list_certs = new System.Windows.Forms.ComboBox();
            this.list_accounts = new System.Windows.Forms.ComboBox();
            this.lbl_header = new System.Windows.Forms.Label();
            this.btn_exit = new System.Windows.Forms.Button();
            this.chkTestKontur = new System.Windows.Forms.CheckBox();
            this.lbl_doc_name = new System.Windows.Forms.Label();
            this.cmb_doc_name = new System.Windows.Forms.ComboBox();
            this.lbl_doc_type = new System.Windows.Forms.Label();
            this.cmb_doc_type = new System.Windows.Forms.ComboBox();
            this.btn_save_docs = new System.Windows.Forms.Button();
            this.chk_date_filter = new System.Windows.Forms.CheckBox();
            this.date_from = new System.Windows.Forms.DateTimePicker();
            this.date_to = new System.Windows.Forms.DateTimePicker();
            this.lbl_po = new System.Windows.Forms.Label();
            this.lbl_s = new System.Windows.Forms.Label();
            this.lbl_kol_vo = new System.Windows.Forms.Label();
            this.lbl_wait = new System.Windows.Forms.Label();
            this.btn_plus_all = new System.Windows.Forms.Button();
            this.btn_minus_all = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid_docs)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_choose_cert
            // 
            this.lbl_choose_cert.AutoSize = true;
            this.lbl_choose_cert.Location = new System.Drawing.Point(11, 47);
            this.lbl_choose_cert.Name = "lbl_choose_cert";
            this.lbl_choose_cert.Size = new System.Drawing.Size(240, 13);
            this.lbl_choose_cert.TabIndex = 0;
            this.lbl_choose_cert.Text = "Выберите актуальный сертификат из списка:";
            // 
            // lbl_choose_account
            // 
            this.lbl_choose_account.AutoSize = true;
            this.lbl_choose_account.Location = new System.Drawing.Point(11, 93);
            this.lbl_choose_account.Name = "lbl_choose_account";
            this.lbl_choose_account.Size = new System.Drawing.Size(204, 13);
            this.lbl_choose_account.TabIndex = 1;
            this.lbl_choose_account.Text = "Выберите актуальную учетную запись:";
            // 
            // btn_auth
            // 
            this.btn_auth.Location = new System.Drawing.Point(717, 63);
            this.btn_auth.Name = "btn_auth";
            this.btn_auth.Size = new System.Drawing.Size(186, 25);
            this.btn_auth.TabIndex = 2;
            this.btn_auth.Text = "Авторизоваться";
            this.btn_auth.UseVisualStyleBackColor = true;
            this.btn_auth.Click += new System.EventHandler(this.btn_auth_Click);
            // 
            // btn_load_docs
            // 
            this.btn_load_docs.Location = new System.Drawing.Point(717, 109);
            this.btn_load_docs.Name = "btn_load_docs";
            this.btn_load_docs.Size = new System.Drawing.Size(186, 25);
            this.btn_load_docs.TabIndex = 3;
            this.btn_load_docs.Text = "Загрузить список документов";
            this.btn_load_docs.UseVisualStyleBackColor = true;
            this.btn_load_docs.Click += new System.EventHandler(this.btn_load_docs_Click);
            // 
            // grid_docs
            // 
            this.grid_docs.AllowUserToAddRows = false;
            this.grid_docs.AllowUserToDeleteRows = false;
            this.grid_docs.AllowUserToResizeRows = false;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_docs.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grid_docs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_docs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._select,
            this._nomer,
            this._tip,
            this._doc_name,
            this._period,
            this._send_date,
            this._change_date,
            this._do_id});
            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid_docs.DefaultCellStyle = cellStyle;
            this.grid_docs.Location = new System.Drawing.Point(15, 267);
            this.grid_docs.MultiSelect = false;
            this.grid_docs.Name = "grid_docs";
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_docs.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.grid_docs.RowHeadersVisible = false;
            this.grid_docs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_docs.Size = new System.Drawing.Size(888, 326);
            this.grid_docs.TabIndex = 4;
            // 
            // _select
            // 
            this._select.HeaderText = "";
            this._select.Name = "_select";
            this._select.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._select.Width = 30;
            // 
            // _nomer
            // 
            this._nomer.HeaderText = "Получатель";
            this._nomer.Name = "_nomer";
            this._nomer.ReadOnly = true;
            this._nomer.Width = 80;
            // 
            // _tip
            // 
            this._tip.HeaderText = "Контр.орган";
            this._tip.Name = "_tip";
            this._tip.ReadOnly = true;
            this._tip.Width = 75;
            // 
            // _doc_name
            // 
            this._doc_name.HeaderText = "Наименование документа";
            this._doc_name.Name = "_doc_name";
            this._doc_name.ReadOnly = true;
            this._doc_name.Width = 340;
            // 
            // _period
            // 
            this._period.HeaderText = "Период";
            this._period.Name = "_period";
            this._period.ReadOnly = true;
            // 
            // _send_date
            // 
            this._send_date.HeaderText = "Дата отправки";
            this._send_date.Name = "_send_date";
            this._send_date.ReadOnly = true;
            this._send_date.Width = 120;
            // 
            // _change_date
            // 
            this._change_date.HeaderText = "Дата изменения";
            this._change_date.Name = "_change_date";
            this._change_date.ReadOnly = true;
            this._change_date.Width = 120;
            // 
            // _do_id
            // 
            this._do_id.HeaderText = "";
            this._do_id.Name = "_do_id";
            this._do_id.Visible = false;
            // 
            // list_certs
            // 
            this.list_certs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.list_certs.FormattingEnabled = true;
            this.list_certs.Location = new System.Drawing.Point(14, 63);
            this.list_certs.Name = "list_certs";
            this.list_certs.Size = new System.Drawing.Size(676, 21);
            this.list_certs.TabIndex = 5;
            // 
            // list_accounts
            // 
            this.list_accounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.list_accounts.FormattingEnabled = true;
            this.list_accounts.Location = new System.Drawing.Point(14, 109);
            this.list_accounts.Name = "list_accounts";
            this.list_accounts.Size = new System.Drawing.Size(676, 21);
            this.list_accounts.TabIndex = 6;
            // 
            // lbl_header
            // 
            this.lbl_header.AutoSize = true;
            this.lbl_header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_header.Location = new System.Drawing.Point(12, 15);
            this.lbl_header.Name = "lbl_header";
            this.lbl_header.Size = new System.Drawing.Size(410, 13);
            this.lbl_header.TabIndex = 7;
            this.lbl_header.Text = "Здесь вы можете получить документы из системы Контур.Экстерн";
            // 
            // btn_exit
            // 
            this.btn_exit.Location = new System.Drawing.Point(718, 9);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(185, 25);
            this.btn_exit.TabIndex = 8;
            this.btn_exit.Text = "Закрыть";
            this.btn_exit.UseVisualStyleBackColor = true;
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // chkTestKontur
            // 
            this.chkTestKontur.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTestKontur.Location = new System.Drawing.Point(529, 17);
            this.chkTestKontur.Name = "chkTestKontur";
            this.chkTestKontur.Size = new System.Drawing.Size(161, 17);
            this.chkTestKontur.TabIndex = 9;
            this.chkTestKontur.Text = "Тестовый сервер Контур";
            this.chkTestKontur.UseVisualStyleBackColor = true;
            this.chkTestKontur.CheckedChanged += new System.EventHandler(this.chkTestKontur_CheckedChanged);
            // 
            // lbl_doc_name
            // 
            this.lbl_doc_name.AutoSize = true;
            this.lbl_doc_name.Location = new System.Drawing.Point(303, 157);
            this.lbl_doc_name.Name = "lbl_doc_name";
            this.lbl_doc_name.Size = new System.Drawing.Size(143, 13);
            this.lbl_doc_name.TabIndex = 10;
            this.lbl_doc_name.Text = "Наименование документа:";
            // 
            // cmb_doc_name
            // 
            this.cmb_doc_name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_doc_name.FormattingEnabled = true;
            this.cmb_doc_name.Items.AddRange(new object[] {
            "Все",
            "НДС",
            "РСВ",
            "Перс.Сведения о ФЛ",
            "6-НДФЛ",
            "ЕФС-1",
            "НДС,РСВ,Перс.свед ФЛ,6-НДФЛ,ЕФС-1"});
            this.cmb_doc_name.Location = new System.Drawing.Point(452, 154);
            this.cmb_doc_name.Name = "cmb_doc_name";
            this.cmb_doc_name.Size = new System.Drawing.Size(238, 21);
            this.cmb_doc_name.TabIndex = 11;
            this.cmb_doc_name.SelectedIndexChanged += new System.EventHandler(this.cmb_doc_name_SelectedIndexChanged);
            // 
            // lbl_doc_type
            // 
            this.lbl_doc_type.AutoSize = true;
            this.lbl_doc_type.Location = new System.Drawing.Point(12, 157);
            this.lbl_doc_type.Name = "lbl_doc_type";
            this.lbl_doc_type.Size = new System.Drawing.Size(72, 13);
            this.lbl_doc_type.TabIndex = 10;
            this.lbl_doc_type.Text = "Контр.орган:";
            // 
            // cmb_doc_type
            // 
            this.cmb_doc_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_doc_type.FormattingEnabled = true;
            this.cmb_doc_type.Items.AddRange(new object[] {
            "Все",
            "ФНС",
            "СФР",
            "Росстат"});
            this.cmb_doc_type.Location = new System.Drawing.Point(90, 154);
            this.cmb_doc_type.Name = "cmb_doc_type";
            this.cmb_doc_type.Size = new System.Drawing.Size(119, 21);
            this.cmb_doc_type.TabIndex = 11;
            this.cmb_doc_type.SelectedIndexChanged += new System.EventHandler(this.cmb_doc_type_SelectedIndexChanged);
            // 
            // btn_save_docs
            // 
            this.btn_save_docs.Location = new System.Drawing.Point(717, 154);
            this.btn_save_docs.Name = "btn_save_docs";
            this.btn_save_docs.Size = new System.Drawing.Size(186, 25);
            this.btn_save_docs.TabIndex = 12;
            this.btn_save_docs.Text = "Загрузить документы";
            this.btn_save_docs.UseVisualStyleBackColor = true;
            this.btn_save_docs.Click += new System.EventHandler(this.btn_save_docs_Click);
            // 
            // chk_date_filter
            // 
            this.chk_date_filter.AutoSize = true;
            this.chk_date_filter.Location = new System.Drawing.Point(15, 202);
            this.chk_date_filter.Name = "chk_date_filter";
            this.chk_date_filter.Size = new System.Drawing.Size(105, 17);
            this.chk_date_filter.TabIndex = 13;
            this.chk_date_filter.Text = "Дата отправки:";
            this.chk_date_filter.UseVisualStyleBackColor = true;
            this.chk_date_filter.CheckedChanged += new System.EventHandler(this.chk_date_filter_CheckedChanged);
            // 
            // date_from
            // 
            this.date_from.Location = new System.Drawing.Point(146, 202);
            this.date_from.Name = "date_from";
            this.date_from.Size = new System.Drawing.Size(109, 20);
            this.date_from.TabIndex = 14;
            this.date_from.CloseUp += new System.EventHandler(this.date_from_close_up);
            this.date_from.ValueChanged += new System.EventHandler(this.date_from_ValueChanged);
            this.date_from.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_from_key_press);
            // 
            // date_to
            // 
            this.date_to.Location = new System.Drawing.Point(146, 234);
            this.date_to.Name = "date_to";
            this.date_to.Size = new System.Drawing.Size(109, 20);
            this.date_to.TabIndex = 15;
            this.date_to.CloseUp += new System.EventHandler(this.date_to_close_up);
            this.date_to.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_to_key_press);
            // 
            // lbl_po
            // 
            this.lbl_po.AutoSize = true;
            this.lbl_po.Location = new System.Drawing.Point(121, 236);
            this.lbl_po.Name = "lbl_po";
            this.lbl_po.Size = new System.Drawing.Size(19, 13);
            this.lbl_po.TabIndex = 16;
            this.lbl_po.Text = "по";
            // 
            // lbl_s
            // 
            this.lbl_s.AutoSize = true;
            this.lbl_s.Location = new System.Drawing.Point(127, 203);
            this.lbl_s.Name = "lbl_s";
            this.lbl_s.Size = new System.Drawing.Size(13, 13);
            this.lbl_s.TabIndex = 16;
            this.lbl_s.Text = "с";
            // 
            // lbl_kol_vo
            // 
            this.lbl_kol_vo.AutoSize = true;
            this.lbl_kol_vo.Location = new System.Drawing.Point(700, 208);
            this.lbl_kol_vo.Name = "lbl_kol_vo";
            this.lbl_kol_vo.Size = new System.Drawing.Size(189, 13);
            this.lbl_kol_vo.TabIndex = 17;
            this.lbl_kol_vo.Text = "Количество документов в списке: 0";
            // 
            // lbl_wait
            // 
            this.lbl_wait.AutoSize = true;
            this.lbl_wait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_wait.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.lbl_wait.Location = new System.Drawing.Point(414, 208);
            this.lbl_wait.Name = "lbl_wait";
            this.lbl_wait.Size = new System.Drawing.Size(258, 13);
            this.lbl_wait.TabIndex = 18;
            this.lbl_wait.Text = "Подождите, идёт формирование списка...";
            // 
            // btn_plus_all
            // 
            this.btn_plus_all.Location = new System.Drawing.Point(717, 237);
            this.btn_plus_all.Name = "btn_plus_all";
            this.btn_plus_all.Size = new System.Drawing.Size(81, 24);
            this.btn_plus_all.TabIndex = 19;
            this.btn_plus_all.Text = "Выбрать все";
            this.btn_plus_all.UseVisualStyleBackColor = true;
            this.btn_plus_all.Click += new System.EventHandler(this.btn_plus_all_Click);
            // 
            // btn_minus_all
            // 
            this.btn_minus_all.Location = new System.Drawing.Point(804, 237);
            this.btn_minus_all.Name = "btn_minus_all";
            this.btn_minus_all.Size = new System.Drawing.Size(99, 24);
            this.btn_minus_all.TabIndex = 20;
            this.btn_minus_all.Text = "Снять все";
            this.btn_minus_all.UseVisualStyleBackColor = true;
            this.btn_minus_all.Click += new System.EventHandler(this.btn_minus_all_Click);
            // 
            // KE_List
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(915, 605);
            this.Controls.Add(this.btn_minus_all);
            this.Controls.Add(this.btn_plus_all);
            this.Controls.Add(this.lbl_wait);
            this.Controls.Add(this.lbl_kol_vo);
            this.Controls.Add(this.lbl_s);
            this.Controls.Add(this.lbl_po);
            this.Controls.Add(this.date_to);
            this.Controls.Add(this.date_from);
            this.Controls.Add(this.chk_date_filter);
            this.Controls.Add(this.btn_save_docs);
            this.Controls.Add(this.cmb_doc_type);
            this.Controls.Add(this.lbl_doc_type);
            this.Controls.Add(this.cmb_doc_name);
            this.Controls.Add(this.lbl_doc_name);
            this.Controls.Add(this.chkTestKontur);
            this.Controls.Add(this.btn_exit);
            this.Controls.Add(this.lbl_header);
            this.Controls.Add(this.list_accounts);
            this.Controls.Add(this.list_certs);
            this.Controls.Add(this.grid_docs);
            this.Controls.Add(this.btn_load_docs);
            this.Controls.Add(this.btn_auth);
            this.Controls.Add(this.lbl_choose_account);
            this.Controls.Add(this.lbl_choose_cert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KE_List";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Документы из Контур.Экстерн";
            ((System.ComponentModel.ISupportInitialize)(this.grid_docs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_choose_cert;
        private System.Windows.Forms.Label lbl_choose_account;
        private System.Windows.Forms.Button btn_auth;
        private System.Windows.Forms.Button btn_load_docs;
        private System.Windows.Forms.DataGridView grid_docs;
        private System.Windows.Forms.ComboBox list_certs;
        private System.Windows.Forms.ComboBox list_accounts;
        private System.Windows.Forms.Label lbl_header;
        private System.Windows.Forms.Button btn_exit;
        private System.Windows.Forms.CheckBox chkTestKontur;
        private System.Windows.Forms.Label lbl_doc_name;
        private System.Windows.Forms.ComboBox cmb_doc_name;
        private System.Windows.Forms.Label lbl_doc_type;
        private System.Windows.Forms.ComboBox cmb_doc_type;
        private System.Windows.Forms.Button btn_save_docs;
        private System.Windows.Forms.CheckBox chk_date_filter;
        private System.Windows.Forms.DateTimePicker date_from;
        private System.Windows.Forms.DateTimePicker date_to;
        private System.Windows.Forms.Label lbl_po;
        private System.Windows.Forms.Label lbl_s;
        private System.Windows.Forms.Label lbl_kol_vo;
        private System.Windows.Forms.Label lbl_wait;
        private System.Windows.Forms.Button btn_plus_all;
        private System.Windows.Forms.Button btn_minus_all;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _select;
        private System.Windows.Forms.DataGridViewTextBoxColumn _nomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn _tip;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn _period;
        private System.Windows.Forms.DataGridViewTextBoxColumn _send_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn _change_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn _do_id;
    }
}
