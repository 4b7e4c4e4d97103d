/*
 * Holds one log message with its severity and formats it as a bracketed severity title followed by
 * the content; AppBackgroundSeverity also carries Description attributes with display names.
 */
using System.ComponentModel;

namespace QuasaNex.Domain.Items.BackgroundService.Log
{
    public class AppBackgroundLogRecord
    {
        public AppBackgroundSeverity Severity { get; set; }

        public string Content { get; set; }

        public override string ToString()
        {
            // Example: Severity Warning with Content "disk full" gives "[ПРЕДУПРЕЖДЕНИЕ] disk
            // full"; a null Content leaves the title and a trailing space.
            return GetSeverityTitle() + " " + Content;
        }

        private string GetSeverityTitle()
        {
            string result;
            switch (Severity)
            {
                case AppBackgroundSeverity.Info:
                    result = "[ИНФО]";
                    break;
                case AppBackgroundSeverity.Warning:
                    result = "[ПРЕДУПРЕЖДЕНИЕ]";
                    break;
                case AppBackgroundSeverity.Error:
                    result = "[ОШИБКА]";
                    break;
                // A severity outside the three named values, such as a cast integer, gets an empty
                // title, so the text starts with a space.
                default:
                    result = "";
                    break;
            }

            return result;
        }
    }

    public enum AppBackgroundSeverity
    {
        [Description("Информация")]
        Info = 0,
        [Description("Предупреждение")]
        Warning = 1,
        [Description("Ошибка")]
        Error = 2
    }
}
