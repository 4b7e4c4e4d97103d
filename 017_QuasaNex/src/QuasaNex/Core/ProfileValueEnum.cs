/*
 * Names two profile entries, IsChecked and LicenseKey, with fixed values 0 and 1.
 */
namespace QuasaNex.Core
{
    public enum ProfileValueEnum
    {
        IsChecked = 0,
        LicenseKey = 1,
    }
}
