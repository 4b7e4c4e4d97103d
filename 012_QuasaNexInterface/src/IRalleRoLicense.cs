/*
 * Declares a lookup of license schemes whose optional INN argument defaults to null.
 */
using QuasaNex.Domain.Items.License;
using System.Collections.Generic;

namespace QuasaNex.Interface
{
    public interface IRalleRoLicense
    {
        List<LicenseScheme> GetAccessibleLicenses(string inn = null);
    }
}
