/*
 * Creates and inspects contexts for the SafeKeepEntities model. Build and
 * GetCurrentConnectionString pick the same source: ApplicationProperty.CustomConnectionString when
 * it is not blank, otherwise the default. Build uses the parameterless constructor for the
 * default, and GetCurrentConnectionString reads the configured "SafeKeepEntities" entry.
 */
using System.Configuration;
using System.Linq;
using QuasaNex.Core;

namespace RalleRo.Data
{
    public class DbContextBuilder
    {
        /// <summary>
        /// The caller owns the returned context and must dispose it, as AppDbSettingsService does
        /// with using.
        /// </summary>
        public static SafeKeepEntities Build()
        {
            SafeKeepEntities result = null;

            if (string.IsNullOrWhiteSpace(ApplicationProperty.CustomConnectionString))
            {
                result = new SafeKeepEntities();
            }
            else
            {
                result = new SafeKeepEntities(ApplicationProperty.CustomConnectionString);
            }

            if (result != null)
            {
                // Every context from Build gets Constants.DefaultCommandTimeout, so callers need
                // not set it.
                result.Database.CommandTimeout = Constants.DefaultCommandTimeout;
            }

            return result;
        }

        public static int TestConnection(string connStr)
        {
            using (var ctx = new SafeKeepEntities(connStr))
            {
                // A connection or query failure surfaces as an exception to the caller, and the
                // using block disposes the context either way.
                return ctx.Version.Count();
            }
        }

        public static string GetCurrentConnectionString()
        {
            string connStr = string.Empty;

            if (string.IsNullOrWhiteSpace(ApplicationProperty.CustomConnectionString))
            {
                connStr = ConfigurationManager.ConnectionStrings["SafeKeepEntities"].ConnectionString;
            }
            else
            {
                connStr = ApplicationProperty.CustomConnectionString;
            }

            string result = string.Empty;

            if (!string.IsNullOrWhiteSpace(connStr))
            {
                var sindex = connStr.IndexOf("connection string=");

                if (sindex >= 0)
                {
                    // 18 is the length of "connection string=", so the text after the marker is
                    // kept and surrounding double quotes are trimmed. For example, ...provider
                    // connection string="data source=srv;initial catalog=db" gives data
                    // source=srv;initial catalog=db. If the marker is absent, the result stays
                    // empty.
                    result = connStr.Substring(sindex + 18).Trim(new char[] { '\"' });
                }
            }

            return result;
        }
    }
}
