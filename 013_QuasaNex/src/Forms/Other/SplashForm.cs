using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.Other
{
    /// <summary>
    /// The greeting shown while the main window loads (closed by the main window when it is ready).
    /// </summary>
    public class SplashForm : Form
    {
        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(360, 120);
            BackColor = Color.White;
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 12f),
                Text = "Баланс-2: Архив ЭДО\n\nЗагрузка..." });
        }
    }
}
