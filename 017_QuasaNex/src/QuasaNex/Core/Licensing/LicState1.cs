/*
 * Three license states, with implicit values 0 to 2, so NoLicense is the default.
 */
namespace QuasaNex.Core.Licensing
{
    public enum LicState1 { NoLicense, Expired, Licensed }
}
