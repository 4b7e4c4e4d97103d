/*
 * Contract for a security context that exposes the current user, admin flags and roles, and
 * answers permission checks at global, organization, document, document-type and nomenclature
 * scope.
 */
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using System.Collections.Concurrent;

namespace RalleRo.Data.Factories.Security
{
    public interface ISecContext
    {
        PermBlockInfo BasePermBlock { get; }
        B2UserPrincipal CurrentUser { get; }
        bool IsAdmin { get; }
        bool IsBlindAdmin { get; }

        /// <summary>
        /// Текущие роли пользователя
        /// </summary>
        ConcurrentDictionary<int, RoleInfo> Roles { get; }

        bool IsGrantForGlobal(GlobalPermissions perms);

        bool IsGrantForOrg(OrgPermissions perms, int id);

        bool IsGrantForDoc(DocPermissions perms, long id);

        /// <summary>
        /// Document-type and nomenclature checks take branch and organization ids as well as the
        /// item's own id.
        /// </summary>
        bool IsGrantForDocType(DocPermissions perms, int docTypeId, int branchId, int orgId);

        bool IsGrantForNomenclature(NomenclaturePermissions perms, int nomencId, int branchId, int orgId);
    }
}
