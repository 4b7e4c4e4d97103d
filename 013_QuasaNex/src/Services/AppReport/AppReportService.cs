using System.IO.Compression;
using NLog;

namespace QuasaNex.Services.AppReport
{
    /// <summary>
    /// Инкапсулирует логику работы оператора при подготовке
    /// отчета о работе программы.
    /// </summary>
    public class AppReportService
    {
        /// <summary>
        /// Получить запакованный отчет о работе программы.
        /// </summary>
        /// <param name="msg">Сообщение при ошибке</param>
        /// <returns>Результат подготовки отчета о работе программы.</returns>
        public static string GetArchived(out string msg)
        {
            // A new instance on every call, so no collected data or text is shared between
            // reports.
            var ai = new AppReportInfo();
            return ai.CreateArch(out msg);
        }
    }
}
