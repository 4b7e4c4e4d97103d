/*
 * Keeps one shared current DiadocDockCheck in a static property that each InitProfile call
 * replaces.
 */
namespace QuasaNex.Core.Classes
{
    public class DiadocDockChecks
    {
        public static DiadocDockCheck CurrentProfile { get; set; }

        public static void InitProfile(DiadocDockCheck profile)
        {
            CurrentProfile = profile;
        }
    }
}
