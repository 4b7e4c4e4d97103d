/*
 * Looks up subject profiles by inn through a new ProfileFactory on each call; nothing is cached
 * here.
 */
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using System.Collections.Generic;

namespace RalleRo
{
    public class RalleRoProfile : IRalleRoProfiles
    {
        public string GetDiadocKeyByInn(string inn)
        {
            var factory = new ProfileFactory();
            // Returns null when no profile matches the inn.
            return factory.GetProfile(inn)?.DiadocApiKey;
        }

        public List<ProfileSubject> GetProfileListByInn(string inn)
        {
            var factory = new ProfileFactory();
            // Lists the profiles that GetProfilesByConfident returns for the given inn.
            return factory.GetProfilesByConfident(inn);
        }

        public ProfileSubject GetCurrentProfile()
        {
            // The current profile is the one whose inn is stored in LocalSettings as
            // CurrentProfileInn.
            var inn = LocalSettings.Instance.CurrentProfileInn;
            var factory = new ProfileFactory();
            return factory.GetProfile(inn);
        }
    }
}
