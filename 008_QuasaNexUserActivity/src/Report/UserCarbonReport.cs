/*
 * Walks the current user's role ids and looks each one up in the security context's role list. It
 * then enumerates every global permission, every organisation permission for each master subject,
 * every document permission for each general document type and every nomenclature permission for
 * each nomenclature item. The loops do nothing with these values and nothing is returned, so the
 * only effects are the factories' data fetches.
 */
using System;
using System.Linq;

using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace QuasaNex.UserActivity.Report
{
    public class UserCarbonReport
    {
        public void GetUserPermission()
        {
            foreach (var roleId in RalleRo.Data.Factories.Security.SecContext.Obj.CurrentUser.UserRoles)
            {
                // The match is on the entry's Key, so a role id missing from Roles gives the
                // default entry.
                var xxx = RalleRo.Data.Factories.Security.SecContext.Obj.Roles.FirstOrDefault(f => f.Key == roleId);
                var qqq = xxx.Value;
            }

            foreach (var globalPermissions in (GlobalPermissions[])(Enum.GetValues(typeof(GlobalPermissions))))
            { 
            }

            foreach (var subject in new RalleRo.Data.Factories.Subject.SubjectFactory().GetMasterSubjectList())
            {
                foreach (var orgPermissions in (OrgPermissions[])(Enum.GetValues(typeof(OrgPermissions))))
                {
                }
            }
            foreach (var type in new RalleRo.Data.Factories.DocumentTypes.GeneralDocumentTypeFactory().FetchGeneralDocTypeList())
            {
                foreach (var docPermissions in (DocPermissions[])(Enum.GetValues(typeof(DocPermissions))))
                {
                }
            }

            foreach(var nom in new RalleRo.Data.Factories.FactNomenclature.NomenclatureFactory().FetchNomenclatureList(new int[] { }))
            {
                foreach (var nomenclaturePermissions in (NomenclaturePermissions[])(Enum.GetValues(typeof(NomenclaturePermissions))))
                {
                }
            }
        }
    }
}
