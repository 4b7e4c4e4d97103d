namespace QuasaNex.Forms.NomenclatureForms {
    partial class NomenclatureViewForm {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelAll = new System.Windows.Forms.Panel();
            this.labelNomencName = new System.Windows.Forms.Label();
            this.labelNomencOwner = new System.Windows.Forms.Label();
            this.labelNomencDep = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelNomencDep);
            this.panelTop.Controls.Add(this.labelNomencOwner);
            this.panelTop.Controls.Add(this.labelNomencName);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1136, 94);
            this.panelTop.TabIndex = 0;
            // 
            // panelAll
            // 
            this.panelAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAll.Location = new System.Drawing.Point(0, 94);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new System.Drawing.Size(1136, 307);
            this.panelAll.TabIndex = 2;
            // 
            // labelNomencName
            // 
            this.labelNomencName.AutoSize = true;
            this.labelNomencName.Location = new System.Drawing.Point(33, 19);
            this.labelNomencName.Name = "labelNomencName";
            this.labelNomencName.Size = new System.Drawing.Size(35, 13);
            this.labelNomencName.TabIndex = 0;
            this.labelNomencName.Text = "label1";
            // 
            // labelNomencOwner
            // 
            this.labelNomencOwner.AutoSize = true;
            this.labelNomencOwner.Location = new System.Drawing.Point(33, 42);
            this.labelNomencOwner.Name = "labelNomencOwner";
            this.labelNomencOwner.Size = new System.Drawing.Size(35, 13);
            this.labelNomencOwner.TabIndex = 1;
            this.labelNomencOwner.Text = "label1";
            // 
            // labelNomencDep
            // 
            this.labelNomencDep.AutoSize = true;
            this.labelNomencDep.Location = new System.Drawing.Point(33, 64);
            this.labelNomencDep.Name = "labelNomencDep";
            this.labelNomencDep.Size = new System.Drawing.Size(35, 13);
            this.labelNomencDep.TabIndex = 2;
            this.labelNomencDep.Text = "label1";
            // 
            // NomenclatureViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1136, 401);
            this.Controls.Add(this.panelAll);
            this.Controls.Add(this.panelTop);
            this.Name = "NomenclatureViewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Просмотр документов номенклатуры дел";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
