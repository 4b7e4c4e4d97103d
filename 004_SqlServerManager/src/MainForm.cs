using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SqlServerManager
{
    /// <summary>
    /// The setup window: Do creates, updates or (-UN) removes the database as the command line
    /// says, listing each step here and in MIVEBEX_Database_Setup.log in the temp folder. An
    /// error propagates to Program, which reports it and exits with code 1.
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly string[] _args;
        private StreamWriter _log;

        public MainForm(string[] args)
        {
            _args = args;
            InitializeComponent();
        }

        public async Task Do()
        {
            // The steps start inside the message loop, once Program has shown the window (or not).
            await Task.Yield();
            using (_log = new StreamWriter(Path.Combine(Path.GetTempPath(), "MIVEBEX_Database_Setup.log"), true))
            using (SqlDbManager db = new SqlDbManager(_args, _log))
            {
                Step("Подключение к серверу " + db.ServerName, () => db.CreateConnect());
                if (db.UninstallDb)
                {
                    Step("Удаление базы данных " + db.DatabaseName, db.DropDb);
                }
                else
                {
                    bool created = !db.IsDbExists();
                    if (created)
                    {
                        Step("Создание базы данных " + db.DatabaseName, db.CreateDb);
                        Step("Создание пользователя " + db.UserName, db.CreateLoginAndUser);
                    }
                    if (created || db.NeedCreateDbObjects && db.IsEmptyDb())
                    {
                        Step("Создание типов", db.CreateTypes);
                        Step("Создание последовательностей", db.CreateSequences);
                        Step("Создание таблиц", db.CreateTables);
                        Step("Создание полнотекстового индекса", db.CreateFullText);
                        Step("Создание функций", db.CreateFunctions);
                        Step("Создание представлений", db.CreateViews);
                        Step("Создание хранимых процедур", () => db.CreateStoredProcedures());
                        Step("Назначение прав", db.GrantPermissions);
                        Step("Заполнение справочников", db.InitTables);
                        Step("Проверка подключения пользователя " + db.UserName, () => db.ReconnectAsUser());
                    }
                    else
                    {
                        Step("Обновление базы данных", db.UpdateDb);
                        Step("Обновление справочников", db.UpdateRefs);
                    }
                }
            }
            lbSteps.Items.Add("Готово.");
            btnClose.Enabled = true;
            if (!Visible)
            {
                Application.Exit();
            }
        }

        private void Step(string text, Action action)
        {
            LogHelper.LogInfo(_log, text);
            lbSteps.Items.Add(text);
            lbSteps.TopIndex = lbSteps.Items.Count - 1;
            lbSteps.Refresh();
            action();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Program runs the message loop without a main form.
            Application.Exit();
        }
    }
}
