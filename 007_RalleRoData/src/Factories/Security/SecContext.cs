using NLog;
using QuasaNex.Core;
using QuasaNex.Core.Security;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.Context;
using System.Collections.Concurrent;

namespace RalleRo.Data.Factories.Security
{
    using QuasaNex.Domain.Items.Security.Perm.Enums;
    using QuasaNex.Domain.Items.Security.User.Enums;

    /// <summary>
    /// Holds the current user, the roles and the base permissions; permission checks are passed to
    /// SecController.
    /// </summary>
    public class SecContext: ISecContext
    {
        /// <summary>
        /// глобальный объект контекста безопасности
        /// </summary>
        private static SecContext _obj;

        /// <summary>
        /// синлетон
        /// </summary>
        public static SecContext Obj
        {
            // Created lazily without a lock, so two threads reading it for the first time can each
            // make their own instance.
            get { return _obj ?? (_obj=new SecContext()); }
        }

        /// <summary>
        /// список ролей к бизнесу
        /// </summary>
        private ConcurrentDictionary<int, RoleInfo> _roles;

        /// <summary>
        /// признак для админа
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                // Throws if CurrentUser is not set, as happens with the instance made by Obj.
                return CurrentUser.UserType == UserType.Admin;
            }
        }

        public bool IsBlindAdmin
        {
            get
            {
                return CurrentUser.UserType == UserType.BlindAdmin;
            }
        }

        /// <summary>
        /// отдает права на данном момент
        /// 
        /// </summary>
        public B2UserPrincipal CurrentUser { get; set; }




        /// <summary>
        /// храним  и
        /// отдаем признак нуждаемости в авторизации
        /// </summary>
        public static bool IsNeedAuth { get; set; }

        public static bool IsNotNeedAuth
        {
            get { return !IsNeedAuth; }
        }

        /// <summary>
        /// текущий режим входа
        /// </summary>
        public static LoginModeEnum LoginMode { get; set; }

        /// <summary>
        /// базовые права назначенный при создании объекта, пользователем, с точки зрения бизнес-объектов
        /// </summary>
        public PermBlockInfo BasePermBlock { get; private set; }

        /// <summary>
        /// иницеализирем контекст
        /// </summary>
        /// <param name="sc"></param>
        public static void InitSecContext(SecContext sc)
        {
            // Replaces the global instance that Obj returns.
            _obj = sc;
        }

        /// <summary>
        /// роли вообще
        /// </summary>
        public ConcurrentDictionary<int, RoleInfo> Roles
        {
            get { return _roles; }
        }

        /// <summary>
        /// приватный инициализатор
        /// </summary>
        private SecContext()
        {
            _roles = new System.Collections.Concurrent.ConcurrentDictionary<int, RoleInfo>();
            // The controller receives this instance, so later changes made by BuildObj are seen
            // through it.
            _controller = new SecController(this);
        }

        /// <summary>
        /// добавить роль в словарь
        /// </summary>
        /// <param name="newRole"></param>
        public void AddRole (RoleInfo newRole)
        {
            // A role with the same Id replaces the stored one.
            Roles.AddOrUpdate(newRole.Id, newRole, (id, info) => newRole);
        }

        /// <summary>
        /// делаем статический Build дл полного конструирования
        /// </summary>
        /// <param name="basePermBlock"></param>
        /// <param name="roles"></param>
        /// <param name="principal"></param>
        /// <returns></returns>
        public static SecContext Build(PermBlockInfo basePermBlock, ConcurrentDictionary<int, RoleInfo> roles, B2UserPrincipal principal)
        {
            var t = new SecContext();
            t.BuildObj(basePermBlock, roles, principal);
            return t;
        }

        /// <summary>
        /// полный конструктор
        /// </summary>
        /// <param name="basePb"></param>
        /// <param name="roles"></param>
        /// <param name="user"></param>
        private void BuildObj(PermBlockInfo basePb, ConcurrentDictionary<int, RoleInfo> roles, B2UserPrincipal user)
        {
            BasePermBlock = basePb;
            // The caller's dictionary is taken over, not copied, so later changes made by either
            // side show in both.
            _roles = roles;
            CurrentUser = user;
        }

        /// <summary>
        /// контроллер
        /// </summary>
        private readonly SecController _controller;

        /// <summary>
        /// права пользователя для глобальных разрешений
        /// </summary>
        /// <param name="perms"></param>
        /// <returns></returns>
        public bool IsGrantForGlobal(GlobalPermissions perms)
        {
            return _controller.IsGrantForGlobal(perms);
        }

        /// <summary>
        /// запрещено ли глобальное разрешения
        /// </summary>
        /// <param name="perms"></param>
        /// <returns></returns>
        public bool IsDeniedForGlobal(GlobalPermissions perms)
        {
            // The same check as IsGrantForGlobal, negated.
            return !_controller.IsGrantForGlobal(perms);
        }

        /// <summary>
        /// права пользователя для юр-лица
        /// </summary>
        /// <param name="perms"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IsGrantForOrg(int perms, int id)
        {
            return _controller.IsGrantForTaxPayer(perms, id);
        }

        /// <summary>
        /// права пользователя для организаций вообще (не для одной из них)
        /// </summary>
        public bool IsGrantForOrg(OrgPermissions perms)
        {
            return _controller.IsGrantForTaxPayers((int)perms);
        }

        public bool IsGrantForOrg(OrgPermissions perms, int id)
        {
            return IsGrantForOrg((int) perms, id);
        }

        /// <summary>
        /// права пользователя для документа
        /// </summary>
        /// <param name="perms"></param>
        /// <param name="id"></param>
        /// <returns></returns>

        public bool IsGrantForDoc(DocPermissions perms, long id)
        {
            return _controller.IsGrantForDoc(perms, id);
        }

        public bool IsGrantForDocType(DocPermissions perms, int docTypeId, int branchId, int orgId)
        {
            return _controller.IsGrantForDocType(perms, docTypeId, branchId, orgId);
        }

        public bool IsGrantForNomenclature(NomenclaturePermissions perms, int nomencId, int branchId = 0, int orgId = 0)
        {
            return _controller.IsGrantForNomenclature(perms, nomencId, branchId, orgId);
        }
    }
}
