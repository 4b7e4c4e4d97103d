/*
 * Declares a settings contract of two read-write boolean flags.
 */
namespace QuasaNex.Interface
{
    public interface IAppDbSettingsService
    {
        bool NeedAuthorization { get; set; }
        bool UserActionLog { get; set; }
    }
}
