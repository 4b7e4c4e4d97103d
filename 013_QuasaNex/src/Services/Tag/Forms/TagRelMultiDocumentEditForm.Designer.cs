namespace QuasaNex.Services.Tag.Forms
{
    partial class TagRelMultiDocumentEditForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagRelDocumentEditForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbTagName = new System.Windows.Forms.TextBox();
            this.tagRelDocumentEditBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnSelectTagDocument = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTagValue = new System.Windows.Forms.TextBox();
            this.dtpTagValue = new System.Windows.Forms.DateTimePicker();
            this.tbTagDecimalValue = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.tagRelDocumentEditBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(203, 114);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(133, 31);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "ОК";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(344, 114);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(133, 31);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Тег";
            // 
            // tbTagName
            // 
            this.tbTagName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.tagRelDocumentEditBindingSource, "TagName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbTagName.Location = new System.Drawing.Point(97, 7);
            this.tbTagName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbTagName.Name = "tbTagName";
            this.tbTagName.Size = new System.Drawing.Size(328, 22);
            this.tbTagName.TabIndex = 0;
            // 
            // tagRelDocumentEditBindingSource
            // 
            this.tagRelDocumentEditBindingSource.DataSource = typeof(QuasaNex.Domain.Items.Tag.TagRelDocumentEdit);
            // 
            // btnSelectTagDocument
            // 
            this.btnSelectTagDocument.Location = new System.Drawing.Point(435, 5);
            this.btnSelectTagDocument.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSelectTagDocument.Name = "btnSelectTagDocument";
            this.btnSelectTagDocument.Size = new System.Drawing.Size(43, 28);
            this.btnSelectTagDocument.TabIndex = 1;
            this.btnSelectTagDocument.Text = "...";
            this.btnSelectTagDocument.UseVisualStyleBackColor = true;
            this.btnSelectTagDocument.Click += new System.EventHandler(this.btnSelectTagDocument_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 49);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Значение";
            // 
            // tbTagValue
            // 
            this.tbTagValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.tagRelDocumentEditBindingSource, "TagValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbTagValue.Location = new System.Drawing.Point(97, 46);
            this.tbTagValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbTagValue.Name = "tbTagValue";
            this.tbTagValue.Size = new System.Drawing.Size(379, 22);
            this.tbTagValue.TabIndex = 2;
            // 
            // dtpTagValue
            // 
            this.dtpTagValue.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.tagRelDocumentEditBindingSource, "TagTimestampValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dtpTagValue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTagValue.Location = new System.Drawing.Point(97, 46);
            this.dtpTagValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dtpTagValue.Name = "dtpTagValue";
            this.dtpTagValue.Size = new System.Drawing.Size(328, 22);
            this.dtpTagValue.TabIndex = 2;
            // 
            // tbTagDecimalValue
            // 
            this.tbTagDecimalValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.tagRelDocumentEditBindingSource, "TagDecimalValue", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tbTagDecimalValue.Location = new System.Drawing.Point(97, 46);
            this.tbTagDecimalValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbTagDecimalValue.Name = "tbTagDecimalValue";
            this.tbTagDecimalValue.Size = new System.Drawing.Size(379, 22);
            this.tbTagDecimalValue.TabIndex = 2;
            // 
            // TagRelMultiDocumentEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 160);
            this.Controls.Add(this.tbTagDecimalValue);
            this.Controls.Add(this.dtpTagValue);
            this.Controls.Add(this.tbTagValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelectTagDocument);
            this.Controls.Add(this.tbTagName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TagRelDocumentEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Редактирование тега документа";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TagRelDocumentEditForm_FormClosed);
            this.Load += new System.EventHandler(this.TagRelDocumentEditForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TagRelDocumentEditForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tagRelDocumentEditBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbTagName;
        private System.Windows.Forms.Button btnSelectTagDocument;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbTagValue;
        private System.Windows.Forms.BindingSource tagRelDocumentEditBindingSource;
        private System.Windows.Forms.DateTimePicker dtpTagValue;
        private System.Windows.Forms.TextBox tbTagDecimalValue;
    }
}
