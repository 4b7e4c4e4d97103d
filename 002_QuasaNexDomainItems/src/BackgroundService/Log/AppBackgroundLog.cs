/*
 * Collects the messages of a background run in the order they are added, each tagged Info, Warning
 * or Error, and renders them as text.
 */
using System.Collections.Generic;
using System.Text;

namespace QuasaNex.Domain.Items.BackgroundService.Log
{
    public class AppBackgroundLog
    {
        /// <summary>
        /// Writes one line per record via AppBackgroundLogRecord.ToString, each ended by a newline;
        /// an empty log gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (AppBackgroundLogRecord record in Data)
            {
                result.AppendLine(record.ToString());
            }

            return result.ToString();
        }

        /// <summary>
        /// Only the reference is read-only; callers can still add, remove or clear records
        /// directly.
        /// </summary>
        public List<AppBackgroundLogRecord> Data { get; } = new List<AppBackgroundLogRecord>();

        public void AddInfo(string msg)
        {
            Data.Add(new AppBackgroundLogRecord
            {
                Severity = AppBackgroundSeverity.Info, Content = msg
            });
        }

        public void AddError(string msg)
        {
            Data.Add(new AppBackgroundLogRecord
            {
                Severity = AppBackgroundSeverity.Error, Content = msg
            });
        }

        public void AddWarning(string msg)
        {
            Data.Add(new AppBackgroundLogRecord
            {
                Severity = AppBackgroundSeverity.Warning, Content = msg
            });
        }
    }
}
