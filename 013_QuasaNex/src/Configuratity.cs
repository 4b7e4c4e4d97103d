/*
 * Returns the SafeKeepEntities connection string from the configuration file of the executable at
 * this assembly's location.
 */
using System.Configuration;

namespace QuasaNex
{
    public class Configuratity
    {
        #region методы экземпляра

        #region публичные
        public string GetConnectionString()
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
            var result = configuration.ConnectionStrings.ConnectionStrings[@"SafeKeepEntities"].ConnectionString;
            return result;
        }
        #endregion публичные

        #endregion методы экземпляра
    }
}
