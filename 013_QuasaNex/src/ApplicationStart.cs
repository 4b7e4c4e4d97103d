/*
 * Runs the startup sequence as a WinForms application context: it checks for updates, lets the
 * user pick a database, and stops the process if the client and database versions differ. It then
 * reads the NeedAuthorization setting. With authorization on, a login form is shown; with it off,
 * the default admin is signed in when no user is current. Both paths end in ShowMainForm, and the
 * message loop runs until a close handler calls ExitThread. A failed startup step ends the process
 * with exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.License;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Security;
using QuasaNex.Core.Update;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Forms.Other.Options;
using QuasaNex.Forms.Users;
using QuasaNex.UserActivity.Logger;

namespace QuasaNex
{
    /// <summary>
    /// Вход в приложение.
    /// </summary>
    public class ApplicationStart : ApplicationContext
    {
        #region поля
        /// <summary>
        /// The context's MainForm property is never set, so closing this form ends the loop only
        /// through MainForm_FormClosed.
        /// </summary>
        private MainForm mainForm;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #endregion поля

        #region конструктор
        /// <summary>
        /// Запуск приложения.
        /// </summary>
        public ApplicationStart()
        {
            var appUpdater = new AppUpdater();
            appUpdater.CheckForUpdate();
            // Sets ApplicationProperty.CustomConnectionString before any of the database reads
            // below run.
            SelectDatabase();

            // CheckVersions has already shown its message on a mismatch; here the process just
            // ends with code 1.
            if (!CheckVersions())
            {
                Environment.Exit(1);
                return;
            }

            try
            {
                var licenses = Licensing.GetAccessibleLicenses();
                ApplicationProperty.CryptoProArchiveEnabled = true;
                var sv = new SettingFactory();
                // NeedAuthorization must parse as a bool ("true"/"false", any case). Anything
                // else, or a read error, ends the process.
                var needAuth = sv.GetValue("NeedAuthorization");
                var isNeedAuth = false;
                var convOk = bool.TryParse(needAuth, out isNeedAuth);
                if (convOk)
                {
                    SecContext.IsNeedAuth = isNeedAuth;
                }
                else
                {
                    _logger.Error($@"Ошибка: некорректное значение параметра NeedAuthorization в БД ({needAuth}). Программа будет закрыта.");
                    Environment.Exit(1);
                    return;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, @"Ошибка при чтении параметра NeedAuthorization в БД.");
                Environment.Exit(1);
                return;
            }

            // On this path the rest of startup continues in LoginForm_FormClosed once the login
            // form closes.
            if (SecContext.IsNeedAuth)
            {
                var roleSv = new RoleFactory();
                roleSv.CreateBasePermissions();

                var loginForm = new LoginForm();
                loginForm.FormClosed += LoginForm_FormClosed;
                loginForm.Show();
            }
            else
            {
                // A user may already be current; only otherwise is the default admin signed in,
                // and any nonzero result ends the process.
                if (SecContext.Obj.CurrentUser == null)
                {
                    var userSv = new UserFactory();
                    userSv.GetUsers();
                    if (LoginAsDefaultAdmin() != 0)
                    {
                        Environment.Exit(1);
                        return;
                    }
                }
                ShowMainForm();
            }
        }
        /// <summary>
        /// The -ignore_custom_db argument (matched case-insensitively) or an empty saved list
        /// leaves the string null with no dialog. Otherwise the selection stored by B2DbSelectForm
        /// is used, or null if there is none. Any exception is logged and also leaves the string
        /// null.
        /// </summary>
        private void SelectDatabase()
        {
            try
            {
                if (Environment.GetCommandLineArgs().Any(a => a.ToLower() == @"-ignore_custom_db"))
                {
                    ApplicationProperty.CustomConnectionString = null;
                    return;
                }
                List<B2DbConnectionValue> connectionB2DbList = LocalSettings.GetB2DbConnectionList();
                if (!connectionB2DbList.Any())
                {
                    ApplicationProperty.CustomConnectionString = null;
                    return;
                }
                var ff = new B2DbSelectForm(connectionB2DbList);
                ff.ShowDialog();
                ApplicationProperty.CustomConnectionString = LocalSettings.GetSelectedB2DbConnection()?.ConnectionString;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $@"Ошибка при выборе БД");
                ApplicationProperty.CustomConnectionString = null;
            }
        }

        /// <summary>
        /// Result 0 signs in and records the session. Results 1 (blocked) and 2 (not found) show a
        /// warning. Any other result returns with no message, and the constructor exits on every
        /// nonzero result.
        /// </summary>
        private int LoginAsDefaultAdmin()
        {
            var lf = new LoginFactory();
            var result = lf.LoginAsDefaultAdmin(out var principal);
            if (result == 0)
            {
                SecContext.InitSecContext(LoginForm.LoadSecContext(principal));
                ApplicationProperty.UserId = principal.UserId;
                var settins = LocalSettings.Instance;
                // A default sign-in is recorded as Domain mode in both the session and the local
                // settings.
                var loginMode = LoginModeEnum.Domain;
                SecContext.LoginMode = loginMode;
                settins.LoginMode = loginMode;
                LocalSettings.Instance.PrevLogin = @"admin";
            }
            else if (result == 1)
            {
                MessageBox.Show(@"Пользователь admin заблокирован. Пожалуйста, свяжитесь с вашим администратором.",
                    @"Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (result == 2)
            {
                MessageBox.Show(@"Не найден пользователь admin.", @"Баланс-2: Архив ЭДО", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return result;
        }

        private void ShowMainForm()
        {
            UserActionLogger.Obj.Write(UserActionType.Login, $@"Пользователь успешно вошел в приложение");
            mainForm = new MainForm();
            SetPositionOnStart(mainForm);
            mainForm.FormClosed += MainForm_FormClosed;
            // The final assignment leaves the window Normal, replacing a Maximized state that
            // SetPositionOnStart may have set.
            mainForm.WindowState = FormWindowState.Minimized;
            mainForm.Show();
            mainForm.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Parses a left,top,width,height,flag string. If the fifth value is "1", the current
        /// bounds are kept and the window is maximized. For example, "10,20,800,600,0" places the
        /// form at 10,20 with a size of 800x600. Fewer than five parts throws before any assignment
        /// is made. A non-integer value throws at its own line, so the assignments made before it
        /// stay. Either exception is swallowed.
        /// </summary>
        private static void SetPositionOnStart(Form form)
        {
            var startPosStr = LocalSettings.Instance.ProgramWindowStartPosition;
            string[] parameters = startPosStr.Split(',');
            if (parameters.Count() > 0)
            {
                try
                {
                    form.Left = (parameters[4] == "1") ? form.Left : Int32.Parse(parameters[0]);
                    form.Top = (parameters[4] == "1") ? form.Top : Int32.Parse(parameters[1]);
                    form.Width = (parameters[4] == "1") ? form.Width : Int32.Parse(parameters[2]);
                    form.Height = (parameters[4] == "1") ? form.Height : Int32.Parse(parameters[3]);
                    form.WindowState = (parameters[4] == "1") ? FormWindowState.Maximized : FormWindowState.Normal;
                }
                catch
                {
                    // ignored
                }
            }
        }
        #endregion конструктор

        #region события
        /// <summary>
        /// A successful login disposes the form and opens the main form; any other close ends the
        /// message loop and the application.
        /// </summary>
        private void LoginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = sender as LoginForm;
            if (form.IsSuccess)
            {
                form.Dispose();
                ShowMainForm();
            }
            else
            {
                ExitThread();
            }
        }

        /// <summary>
        /// Closing the main form logs the logout and ends the message loop.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            UserActionLogger.Obj.Write(UserActionType.Logout, $@"Пользователь вышел из приложения");
            ExitThread();
        }
        #endregion события

        #region методы
        /// <summary>
        /// Выполняется проверка совпадения текущей версии программы с версией программы в БД.
        /// </summary>
        private bool CheckVersions()
        {
            var result = true;
            try
            {
                var dbVer = DbInfoFactory.GetDbVersion();
                var appVer = GetType().Assembly.GetName().Version;
                // A non-numeric part or fewer than three parts throws, and the catch below treats
                // that as a failed check.
                var t1 = dbVer.Split('.').Aggregate(new List<int>(), (o, b) => { o.Add(Int32.Parse(b)); return o; }).ToArray();
                var t2 = appVer.ToString().Split('.').Aggregate(new List<int>(), (o, b) => { o.Add(Int32.Parse(b)); return o; }).ToArray();
                byte b3 = 0;
                for (var idx = 0; idx < 3; idx++)
                {
                    if (t1[idx] != t2[idx])
                    {
                        if (t1[idx] < t2[idx])
                        {
                            b3 = 2;
                        }
                        else
                        {
                            b3 = 1;
                        }
                        result = false;
                        break;
                    }
                }
                if (!result)
                {
                    var msg = "";
                    switch (b3)
                    {
                        case 1:
                            msg = "Необходимо обновить клиентскую часть программы.";
                            break;
                        case 2:
                            msg = "Необходимо обновить серверную часть программы.";
                            break;
                    }

                    MessageBox.Show(
                        $"Не совпадает версия клиентской части программы {appVer}\nс версией программы в БД {dbVer}.\n{msg}\n\nПриложение будет закрыто.",
                        @"Несовпадение версий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, with no message box, and counts as a mismatch.
                _logger.Error(ex);
                result = false;
            }

            return result;
        }
        #endregion методы
    }
}
