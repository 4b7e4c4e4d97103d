using System;
using System.Linq;
using Microsoft.Win32;

namespace QuasaNex.Core
{
    public class ApplicationProperty
    {
        /// <summary>
        /// Режим отладки
        /// </summary>
        public static bool IsDebug { get; private set; }

        /// <summary>
        /// Пользователь
        /// </summary>
        public static int UserId { get; set; }

        /// <summary>
        /// Кастомная строка подключения
        /// </summary>
        public static string CustomConnectionString { get; set; }

        /// <summary>
        /// CryptoProArchiveEnabled
        /// </summary>
        public static bool CryptoProArchiveEnabled { get; set; }

        static ApplicationProperty()
        {
            // Evaluated once, on the first access to any member of this class; later changes to
            // the command line or the registry are not picked up.
            IsDebug = SetDebugMode();
        }

        /// <summary>
        /// Включить дебаг режим в случае если в параметра запуска присутсвует -debug или же
        /// в реестре "HKEY_CURRENT_USER\Software\Wellaren Inform\B2QuasaNex" параметр "isdebug" = 1
        /// </summary>
        private static bool SetDebugMode()
        {
            try
            {
                // The switch is compared case-insensitively, so -DEBUG also turns the mode on.
                if (Environment.GetCommandLineArgs().Any(a => a.ToLower() == "-debug"))
                    return true;
                var isDebug = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Wellaren Inform\B2QuasaNex", "isdebug", null);
                // Only the exact string "1" counts; a missing value or a read error leaves debug
                // mode off.
                if (isDebug != null)
                    return isDebug.ToString() == "1";
            }
            catch { }
            return false;
        }
    }
}
