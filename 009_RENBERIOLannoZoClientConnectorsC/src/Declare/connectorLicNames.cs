/*
 * Recognises the archive connector license by checking whether a license name ends with the
 * connector constant. That same check picks the registration card file name.
 */
namespace RENBERIO.LannoZo.Client.Connectors.Common.Declare
{
    public static class connectorLicNames
    {
        private const string cis = "Баланс-2: Коннектор c КриптоПро Архив";
        const string cCriptoProArx = "Коннектор импорта сведений из КриптоПро Архив";

        public static string ConnectorCriptoPro => cCriptoProArx;
        /// <summary>
        /// Any other license name gives an empty prefix, which produces B2N_RegCardConnector_.docx.
        /// </summary>
        public static string regCardFileName(string licName)
        {
            string prefix =  licName.EndsWith(cCriptoProArx)
                                                         ? "CriptoProArx"
                                                         : string.Empty;

            string name = $"B2N_RegCardConnector_{prefix}.docx";
            return name;
        }
        public static bool isConnectorCriptoProArx(string licName) => licName.EndsWith(cCriptoProArx);
    }
}
