/*
 * A user control that shows a single centered text over a background image. The text passed to the
 * constructor is kept and copied into the docked label on Load, and at that point the control also
 * brings itself to the front.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.UserControls
{
    public class Placeholder : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label labelText;

        public Placeholder(string text)
        {
            InitializeComponent();
            ViewText = text;
        }

        private string ViewText { get; }

        private void Placeholder_Load(object sender, EventArgs e)
        {
            labelText.Text = ViewText;
            this.BringToFront();
        }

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
            this.labelText = new Label();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.BackColor = Color.Transparent;
            this.labelText.Dock = DockStyle.Fill;
            this.labelText.Location = new Point(0, 0);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(463, 323);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "label1";
            this.labelText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Placeholder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = QuasaNex.Properties.Resources.main_background;
            this.Controls.Add(this.labelText);
            this.Name = "Placeholder";
            this.Size = new Size(463, 323);
            this.Load += new EventHandler(this.Placeholder_Load);
            this.ResumeLayout(false);
        }
    }
}
