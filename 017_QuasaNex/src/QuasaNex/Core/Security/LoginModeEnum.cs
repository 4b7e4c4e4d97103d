/*
 * Two login modes, where Domain is 0 and so is the default value.
 */
namespace QuasaNex.Core.Security
{
    public enum LoginModeEnum
    {
        Domain = 0,
        Password = 1,
    }
}
