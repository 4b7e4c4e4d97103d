using System.Windows.Forms;

namespace SqlServerManager
{
    partial class MainForm
    {
        private ListBox lbSteps;
        private Button btnClose;

        private void InitializeComponent()
        {
            lbSteps = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            btnClose = new Button { Text = "Закрыть", Dock = DockStyle.Bottom, Height = 30, Enabled = false };
            btnClose.Click += btnClose_Click;
            Controls.Add(lbSteps);
            Controls.Add(btnClose);
            ClientSize = new System.Drawing.Size(480, 300);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Настройка базы данных Баланс-2: Архив ЭДО";
            FormClosed += MainForm_FormClosed;
        }
    }
}
