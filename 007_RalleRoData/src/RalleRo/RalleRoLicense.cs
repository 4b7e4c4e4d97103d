using RalleRo.Data.Factories.License;
using QuasaNex.Domain.Items.License;
using System.Collections.Generic;

namespace RalleRo
{
    /// <summary>
    /// Exposes licence listing to the app through the IRalleRoLicense interface.
    /// </summary>
    public class RalleRoLicense : QuasaNex.Interface.IRalleRoLicense
    {
        /// <summary>
        /// A null inn is passed through unchanged to Licensing.GetAccessibleLicenses.
        /// </summary>
        public List<LicenseScheme> GetAccessibleLicenses(string inn = null)
        {
            return Licensing.GetAccessibleLicenses(inn);
        }
    }
}
