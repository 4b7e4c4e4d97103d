/*
 * Opens the application's registry keys in one of two modes and exposes selected values through
 * read-only properties. In Application mode the constructor opens the product key under
 * HKEY_LOCAL_MACHINE in the registry view matching the process and OS bitness, then its Db subkey,
 * recording failures in ErrorMsg. In Installer mode it looks for an uninstall entry under the
 * current user first, then the local machine, and with greedy also in the Wow6432Node views. The
 * getters read the registry on every access from whichever key the chosen mode opened.
 */
using System;
using System.Security;
using NLog;
using Microsoft.Win32;

namespace QuasaNex.Services.AppReport
{
    public class B2Registry
    {
        /// <summary>
        /// Selects which keys the constructor opens: Application opens the product and Db keys, and
        /// Installer opens the uninstall entry.
        /// </summary>
        public enum Mode
        {
            Application = 0,
            Installer = 1
        }

        /// <summary>
        /// Application mode can fill only B2NSubKey and B2NDbSubKey, and Installer mode only
        /// B2NInstallerSubKey; the other fields stay null.
        /// </summary>
        public readonly RegistryKey B2NSubKey;
        public readonly RegistryKey B2NInstallerSubKey;
        public readonly RegistryKey B2NDbSubKey;

        // Представление реестра для ключа Db баланс-2 эдо.
        private const string KeyDbServerName = "DbSqlServerName";
        /// <summary>
        /// Value names under the Db subkey that the getters below read.
        /// </summary>
        private const string KeyDbUserName = "DbUserName";
        private const string KeyDbUserPassword = "DbUserPassword";
        private const string KeyDbName = "DbName";

        /// <summary>
        /// These getters dereference B2NDbSubKey without a null check, so they need Application
        /// mode with a successfully opened Db subkey; otherwise they throw a
        /// NullReferenceException. A missing value yields an empty string.
        /// </summary>
        public string DbName
        {
            get { return GetDbName(); }
        }

        public string SqlServerName
        {
            get { return GetSqlServerName(); }
        }

        public string DbUserName
        {
            get { return GetDbUserName(); }
        }

        public string DbUserPassword
        {
            get { return GetDbUserPassword(); }
        }

        public string InstalledComponents
        {
            get { return GetInstalledComponents(); }
        }

        public string SetupType
        {
            get { return GetSetupType(); }
        }

        /// <summary>
        /// Сообщение об ошибки при работе со слоем абстракции над реестром.
        /// Если значение оставлено пустым, то считается, что операция выполнена успешно.
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// greedy affects only Installer mode, where it adds the Wow6432Node lookups.
        /// </summary>
        public B2Registry(Mode mode, bool greedy)
        {
            if (mode == Mode.Application)
            {
                try
                {
                    // Проводим работу согласно разрядности, если ОС 64-битная и приложение 32-битное, то читаем из ветки Wow6432Node.
                    if (Environment.Is64BitProcess)
                    {
                        // A 64-bit process and a 32-bit OS both use the same path with an empty
                        // prefix, which means the native view.
                        B2NSubKey = Registry.LocalMachine.OpenSubKey(string.Format("Software\\{0}Wellaren Inform\\SafeKeep", string.Empty));
                    }
                    else
                    {
                        if (Environment.Is64BitOperatingSystem)
                        {
                            B2NSubKey = Registry.LocalMachine.OpenSubKey(string.Format("Software\\{0}Wellaren Inform\\SafeKeep", @"Wow6432Node\"));
                        }
                        else
                        {
                            B2NSubKey = Registry.LocalMachine.OpenSubKey(string.Format("Software\\{0}Wellaren Inform\\SafeKeep", string.Empty));
                        }
                    }

                    // A missing product key stops here, so no attempt is made to open the Db
                    // subkey.
                    if (B2NSubKey == null)
                    {
                        ErrorMsg = "Не удалось прочитать из реестра параметры Баланс-2.";
                        return;
                    }
                }
                catch (SecurityException se)
                {
                    ErrorMsg = "Не удалось прочитать из реестра параметры Баланс-2.\nОбратитесь к администратору для проверки прав доступа к реестру." + se.Message;
                    B2NSubKey = null;
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMsg = $"Не удалось прочитать из реестра параметры Баланс-2\n{ex.Message}";
                    B2NSubKey = null;
                    return;
                }

                try
                {
                    if (B2NSubKey != null)
                    {
                        B2NDbSubKey = B2NSubKey.OpenSubKey("Db");
                    }

                    // ErrorMsg is set while B2NSubKey stays open, so callers can tell which level
                    // failed from which field is null.
                    if (B2NDbSubKey == null)
                    {
                        ErrorMsg = "Не удалось прочитать из реестра параметры соединения с БД Баланс-2.";
                    }
                }
                catch (SecurityException se)
                {
                    ErrorMsg = "Не удалось прочитать из реестра параметры соединения с БД Баланс-2: Архив ЭДО.\nОбратитесь к администратору для проверки прав доступа к реестру." + se.Message;
                    B2NDbSubKey = null;
                }
                catch (Exception ex)
                {
                    ErrorMsg = $"Не удалось прочитать из реестра параметры соединения с БД Баланс-2\n{ex.Message}";
                    B2NDbSubKey = null;
                }
            }
            else if (mode == Mode.Installer)
            {
                try
                {
                    // Each lookup has its own try, so a denied or failed read falls through to the
                    // next location. This mode never sets ErrorMsg; a null B2NInstallerSubKey is
                    // the only sign that nothing was found.
                    try
                    {
                        // Проверяем, установлен ли Баланс-2 для текущего пользователя
                        B2NInstallerSubKey = Registry.CurrentUser.OpenSubKey(string.Format("Software\\{0}Microsoft\\Windows\\CurrentVersion\\Uninstall\\", string.Empty) + "1887049C-D154-40DB-9C78-A12490B2EF5F_is1");
                    }
                    catch (Exception)
                    {
                    }

                    if (B2NInstallerSubKey == null)
                    {
                        try
                        {
                            // Проверяем, установлен ли Баланс-2 для компьютера
                            B2NInstallerSubKey = Registry.LocalMachine.OpenSubKey(string.Format("Software\\{0}Microsoft\\Windows\\CurrentVersion\\Uninstall\\", string.Empty) + "1887049C-D154-40DB-9C78-A12490B2EF5F_is1");
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The Wow6432Node paths are tried only when both native lookups found nothing,
                    // using the same current-user-then-machine order.
                    if (B2NInstallerSubKey == null && greedy)
                    {
                        try
                        {
                            // Проверяем, установлен ли Баланс-2 для текущего пользователя в ветке для 32-битных приложений
                            B2NInstallerSubKey = Registry.CurrentUser.OpenSubKey(string.Format("Software\\{0}Microsoft\\Windows\\CurrentVersion\\Uninstall\\", @"Wow6432Node\") + "1887049C-D154-40DB-9C78-A12490B2EF5F_is1");
                        }
                        catch (Exception)
                        {
                        }

                        if (B2NInstallerSubKey == null)
                        {
                            try
                            {
                                // Проверяем, установлен ли Баланс-2 для компьютера в ветке для 32-битных приложений
                                B2NInstallerSubKey = Registry.LocalMachine.OpenSubKey(string.Format("Software\\{0}Microsoft\\Windows\\CurrentVersion\\Uninstall\\", @"Wow6432Node\") + "1887049C-D154-40DB-9C78-A12490B2EF5F_is1");
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private string GetDbUserPassword()
        {
            return B2NDbSubKey.GetValue(KeyDbUserPassword, string.Empty).ToString();
        }

        private string GetDbUserName()
        {
            return B2NDbSubKey.GetValue(KeyDbUserName, string.Empty).ToString();
        }

        private string GetSqlServerName()
        {
            return B2NDbSubKey.GetValue(KeyDbServerName, string.Empty).ToString();
        }

        private string GetDbName()
        {
            return B2NDbSubKey.GetValue(KeyDbName, string.Empty).ToString();
        }

        private string GetInstalledComponents()
        {
            // This getter and GetSetupType dereference B2NInstallerSubKey, so they need Installer
            // mode with a found entry. A missing value yields an empty string.
            return B2NInstallerSubKey.GetValue("Inno Setup: Selected Components", string.Empty).ToString();
        }

        private string GetSetupType()
        {
            return B2NInstallerSubKey.GetValue("Inno Setup: Setup Type", string.Empty)
                .ToString();
        }
    }
}
