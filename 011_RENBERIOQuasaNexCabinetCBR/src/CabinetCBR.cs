using System.Text.Json;
using System.Windows.Forms;
using RENBERIO.QuasaNex.CabinetCBR.Classes;
using RENBERIO.QuasaNex.CabinetCBR.Debug;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using QuasaNex.Domain.Items.HttpExchange;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    /// <summary>
    /// Window shell only: its layout is set in InitializeComponent, and the shown form has no other
    /// members or logic.
    /// </summary>
    public class CabinetCBR:Form 
    {
        private System.ComponentModel.IContainer components = null;
        public CabinetCBR():base(){
            InitializeComponent();
        }
        /// <summary>
        ///  Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal, never from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            // 
            // CabinetCBR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(762, 288);
            Name = "CabinetCBR";
            Text = "Личный кабинет ЦБР";
            ResumeLayout(false);
        }
    }
}
