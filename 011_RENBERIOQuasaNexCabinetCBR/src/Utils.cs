/*
 * Supplies a Settings object filled with a fixed web server address, login and password.
 */
using QuasaNex.Domain.Items.HttpExchange;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    public static class Utils
    {

        public static Settings dbgGetSettings()
        {
            // Each call builds a new instance, so changes by one caller don't affect others.
            return new Settings()
            {
                WebServerURL = "https://portal5test.cbr.ru/back/rapi2/",
                Login = "<LOGIN>",
                Password = "<PASSWORD>"
        };
        }
    }
}
