using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuasaNex.Services.AppReport;
using RalleRo.Data.Factories.Db;

namespace QuasaNex.Forms.Other
{
    /// <summary>A read-only text window: the base of the about windows.</summary>
    public class InfoTextForm : Form
    {
        public InfoTextForm(string caption, string text)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 300);
            MinimizeBox = false;
            Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = text });
            var close = new Button { Text = "Закрыть", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(close);
            CancelButton = close;
        }
    }

    /// <summary>The program's name, version and the version of its database.</summary>
    public class AboutForm : InfoTextForm
    {
        public AboutForm() : base("О программе", string.Join(Environment.NewLine,
            "Баланс-2: Архив ЭДО",
            "Версия программы: " + Assembly.GetExecutingAssembly().GetName().Version,
            "Версия базы данных: " + DbInfoFactory.GetDbVersion()))
        { }
    }

    /// <summary>The computer the program runs on and the database it works with.</summary>
    public class AboutSystemForm : InfoTextForm
    {
        public AboutSystemForm() : base("О системе", Describe()) { }

        private static string Describe()
        {
            var sys = B2SysInfo.Instance;
            return string.Join(Environment.NewLine,
                "Операционная система: " + sys.Os + (sys.Is64Bit ? " (64 бит)" : ""),
                ".NET Framework: " + sys.NetFrameworkFriendly,
                "Компьютер: " + sys.MachineName + ", процессоров: " + sys.ProcessorCount,
                "Пользователь: " + sys.UserName,
                "Память процесса, КБ: " + sys.MemoryUsage,
                "Версия базы данных: " + DbInfoFactory.GetDbVersion(),
                "Документов в базе данных: " + DbInfoFactory.GetDbDocumentCount());
        }
    }
}
