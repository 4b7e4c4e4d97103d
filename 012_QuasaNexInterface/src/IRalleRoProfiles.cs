/*
 * Declares profile lookups: a key string or profile list for an INN, and the current profile.
 */
using QuasaNex.Domain.Items.Subject;
using System.Collections.Generic;

namespace QuasaNex.Interface
{
    public interface IRalleRoProfiles
    {
        string GetDiadocKeyByInn(string inn);
        List<ProfileSubject> GetProfileListByInn(string inn);
        ProfileSubject GetCurrentProfile();
    }
}
