namespace QuasaNex.Forms.KiasForm
{
    partial class Kias_Setup
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.url_string_work = new System.Windows.Forms.TextBox();
            this.url_string_test = new System.Windows.Forms.TextBox();
            this.label_work = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_description = new System.Windows.Forms.Label();
            this.btn_work_check = new System.Windows.Forms.Button();
            this.btn_test_check = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(417, 140);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(107, 28);
            this.btn_cancel.TabIndex = 0;
            this.btn_cancel.Text = "Отмена";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(292, 140);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(113, 28);
            this.btn_ok.TabIndex = 0;
            this.btn_ok.Text = "Сохранить";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // url_string_work
            // 
            this.url_string_work.Location = new System.Drawing.Point(101, 56);
            this.url_string_work.Multiline = true;
            this.url_string_work.Name = "url_string_work";
            this.url_string_work.Size = new System.Drawing.Size(304, 22);
            this.url_string_work.TabIndex = 1;
            // 
            // url_string_test
            // 
            this.url_string_test.Location = new System.Drawing.Point(101, 95);
            this.url_string_test.Multiline = true;
            this.url_string_test.Name = "url_string_test";
            this.url_string_test.Size = new System.Drawing.Size(304, 22);
            this.url_string_test.TabIndex = 1;
            // 
            // label_work
            // 
            this.label_work.AutoSize = true;
            this.label_work.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(204)));
            this.label_work.Location = new System.Drawing.Point(21, 59);
            this.label_work.Name = "label_work";
            this.label_work.Size = new System.Drawing.Size(60, 13);
            this.label_work.TabIndex = 2;
            this.label_work.Text = "Рабочая:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(21, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Тестовая:";
            // 
            // lbl_description
            // 
            this.lbl_description.AutoSize = true;
            this.lbl_description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(204)));
            this.lbl_description.Location = new System.Drawing.Point(21, 17);
            this.lbl_description.Name = "lbl_description";
            this.lbl_description.Size = new System.Drawing.Size(492, 13);
            this.lbl_description.TabIndex = 2;
            this.lbl_description.Text = "Строка подключения c ip-адресом и портом (например: http://10.80.33.136:8094)";
            // 
            // btn_work_check
            // 
            this.btn_work_check.Location = new System.Drawing.Point(417, 56);
            this.btn_work_check.Name = "btn_work_check";
            this.btn_work_check.Size = new System.Drawing.Size(107, 22);
            this.btn_work_check.TabIndex = 3;
            this.btn_work_check.Text = "Проверить";
            this.btn_work_check.UseVisualStyleBackColor = true;
            this.btn_work_check.Click += new System.EventHandler(this.btn_work_check_Click);
            // 
            // btn_test_check
            // 
            this.btn_test_check.Location = new System.Drawing.Point(417, 95);
            this.btn_test_check.Name = "btn_test_check";
            this.btn_test_check.Size = new System.Drawing.Size(107, 22);
            this.btn_test_check.TabIndex = 3;
            this.btn_test_check.Text = "Проверить";
            this.btn_test_check.UseVisualStyleBackColor = true;
            this.btn_test_check.Click += new System.EventHandler(this.btn_test_check_Click);
            // 
            // Kias_Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 182);
            this.Controls.Add(this.btn_test_check);
            this.Controls.Add(this.btn_work_check);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_description);
            this.Controls.Add(this.label_work);
            this.Controls.Add(this.url_string_test);
            this.Controls.Add(this.url_string_work);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Kias_Setup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройки подключения к КИАС";
            this.Load += new System.EventHandler(this.Kias_Setup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.TextBox url_string_work;
        private System.Windows.Forms.TextBox url_string_test;
        private System.Windows.Forms.Label label_work;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_description;
        private System.Windows.Forms.Button btn_work_check;
        private System.Windows.Forms.Button btn_test_check;
    }
}
