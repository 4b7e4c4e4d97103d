using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Values
{
    public partial class ValuesFactory
    {
        /// <summary>
        /// Settings of every organisation of a section (or of the one whose row Id is orgId), keyed
        /// by the organisation row Id: its stored values plus OrgName and ParentId. An unknown
        /// section gives an empty dictionary.
        /// </summary>
        public static Dictionary<int, Dictionary<string, string>> getSettingsBySectionName(string settingsSectionName, int? orgId)
        {
            var result = new Dictionary<int, Dictionary<string, string>>();
            int sectionId = getSectionId(settingsSectionName, false);
            if (sectionId <= 0)
                return result;

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                foreach (var org in db.Values.Where(v => v.ParentId == sectionId && v.KeyName == cOrgName && (orgId == null || v.Id == orgId)).ToList())
                {
                    var settings = db.Values.Where(v => v.ParentId == org.Id).ToList()
                        .GroupBy(v => v.KeyName).ToDictionary(g => g.Key, g => g.First().Value);
                    settings[cOrgName] = org.Value;
                    settings[cParentId] = org.Id.ToString();
                    result.Add(org.Id, settings);
                }
            }

            return result;
        }
    }
}
