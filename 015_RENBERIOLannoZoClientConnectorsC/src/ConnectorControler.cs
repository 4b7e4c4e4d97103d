/*
 * Forwards document imports and organization lookups to a connector library that is loaded by
 * reflection from the application's startup folder. Each public method names a class and a static
 * method. execStaticMethod then loads the library, finds that class by the ending of its full name
 * and invokes the method with string arguments. Any failure yields null, which the import methods
 * turn into false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RENBERIO.LannoZo.Client.Connectors.Controler
{
    public class ConnectorControler
    {
        private const string universalConnectorName = "QuasaNex_UniversalConnector.dll";
        /// <summary>
        /// Fixed once per process from the executable's folder; the file's existence is checked
        /// again on every call.
        /// </summary>
        private static readonly string dllPath = Path.Combine(Application.StartupPath, universalConnectorName);

        // ===============================================================
        // 1. Импорт документов

        public static bool ImportFromCriptoProArxiv(params string[] _params) =>
            (execStaticMethod("ImportFromCriptoProArxiv", methodContainsINN, _params) as bool?) ?? false;

        /// <summary>
        /// As in the other import methods, the import name is passed as the class name and the
        /// static method invoked is containsINN; a null or non-bool result becomes false.
        /// </summary>
        public static bool ImportFromPreviouslyExportedExcelFileConnectorPermits(params string[] _params) =>
            (execStaticMethod("ImportFromPreviouslyExportedExcelFile", methodContainsINN, _params) as bool?) ?? false;

        public static bool PermitsConnectorImportFromExcelTraceableIItem(params string[] _params) =>
            (execStaticMethod("ImportFromExcelTraceableIItem", methodContainsINN, _params) as bool?) ?? false;


        // ===============================================================
        // 2. Утилиты

        /// <summary>
        /// ИНН → полное наименование организации (или null).
        /// </summary>
        public static string orgNameByInn(string inn)
        {
            // A null result from a missing library or a failed call passes through the cast as
            // null.
            object result = execStaticMethod(classUtils, "orgNameByInn", inn);
            return (string)result;
        }

        /// <summary>
        /// ИНН → список имён коннекторов, зарегистрированных на эту организацию
        /// </summary>
        public static IList<string> connectorNamesByInn(string inn)
        {
            // Null when the library or method is unavailable, so callers must check it before
            // enumerating.
            object result = execStaticMethod(classUtils, "connectorNamesByInn", inn);
            return (IList<string>)result;
        }

        /// <summary>
        /// ИНН + имя коннектора → объект коннектора (или null)
        /// </summary>
        public static object byInnAndConnectorName(string inn, string connecorName)
        {
            object result = execStaticMethod(classUtils, "byInnAndConnectorName", inn, connecorName);
            return result;
        }


        // ===============================================================
        // Низкоуровневый helper: грузит .dll коннектора и вызывает static-метод класса по имени.

        private const string methodContainsINN = "containsINN";
        private const string classUtils = "Utils";

        private static object execStaticMethod(string className, string methodName, params string[] _params)
        {
            object result = null;
            try {
                if (File.Exists(dllPath)) {
                    Assembly assembly = Assembly.LoadFile(dllPath);
                    // Matching needs a namespace dot: "Utils" matches "A.B.Utils" but not a global
                    // "Utils" or "MyUtils", and nested types never match because their FullName
                    // uses '+'. When nothing matches, First throws and the catch turns that into
                    // null.
                    Type type = assembly.GetTypes().First(t => !string.IsNullOrEmpty(t.FullName) && t.FullName.EndsWith("." + className));
                    MethodInfo method = type.GetMethod(methodName);
                    // The arguments must match the target's parameter count and types; a mismatch
                    // or a missing method throws and is swallowed.
                    result = method.Invoke(null, _params);
                }
            } catch { }

            // Null means either that the target returned null or that something failed.
            return result;
        }
    }
}
