/*
 * Decides whether the current user, described by an ISecContext, holds given permission bits
 * globally, on an organisation or branch, on a document or document type, or on a nomenclature
 * item. Administrators pass every check at once. Otherwise a base value is taken from the
 * context's base block, and each of the user's roles then overwrites masked bits from its blocks,
 * going from the global root block to the organisation block to the branch block. A check passes
 * when every bit of the requested mask is set; object checks widen that mask with the matching See
 * bit. Organisation and document checks first look up the object's organisation, branch and
 * document type through a static cache shared by all instances.
 */
using System.Runtime.Caching;
using System.Collections.Generic;
using System.Collections.Specialized;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Enums;
using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace RalleRo.Data.Factories.Security
{
    public class SecController
    {
        //Контролер, считывающий контекст безопасности пользователя
        //и проверяющий наличие требуемых разрешений
        private readonly ISecContext _sc;

        //локальный кеш для эффективного считывания генеалогии 
        // - у каждого типа объекта (ObjectType) кеш отдельный
        private static MemoryCache _cache;

        public SecController(ISecContext sc)
        {
            _sc = sc;
        }

        /// <summary>
        /// Runs once per process; the cache is capped at 100 MB or 10% of physical memory, and
        /// those limits are polled every minute.
        /// </summary>
        static SecController()
        {
            //--инициализируем кеш генеалогии
            NameValueCollection config = new NameValueCollection();
            config.Add("CacheMemoryLimitMegabytes", "100");
            config.Add("PhysicalMemoryLimitPercentage", "10");
            config.Add("PollingInterval", "00:01:00");
            _cache = new MemoryCache("SecurityCache", config);
        }

        /// <summary>
        /// Global checks use the base and GlobalRoot values only and add no See bit, so asking for
        /// no flags is always granted.
        /// </summary>
        public bool IsGrantForGlobal(GlobalPermissions perms)
        {
            return CheckIsGrantedForObj(
                (int)perms, 
                B2EntityType.None, 0);
        }

        /// <summary>
        /// Checks flags on one organisation or branch by id; the See bit is added to the mask
        /// inside the shared check.
        /// </summary>
        public bool IsGrantForTaxPayer(int perms, int id)
        {
            return CheckIsGrantedForObj(perms, B2EntityType.Org, id);
        }

        /// <summary>
        /// The right over organisations in general: the base set and the role blocks not bound to one organisation.
        /// </summary>
        public bool IsGrantForTaxPayers(int perms)
        {
            // See is always required; the organisation value is computed with org id 0, so only
            // GlobalRoot blocks and any organisation block keyed by 0 apply.
            var mask = perms | (int)OrgPermissions.See;
            return _sc.IsAdmin || (CalcPermissions(PermItemType.Org, 0, 0) & mask) == mask;
        }

        /// <summary>
        /// Resolves the document's organisation and type through the genealogy cache, then checks
        /// the flags plus See.
        /// </summary>
        public bool IsGrantForDoc(DocPermissions perms, long id)
        {
            return CheckIsGrantedForObj((int)perms, B2EntityType.Document, id);
        }

        /// <summary>
        /// Central check for global, organisation and document flags: admins pass before any
        /// lookup, then the mask is widened with See for objects and compared with the merged
        /// value.
        /// </summary>
        private bool CheckIsGrantedForObj(int perms, B2EntityType objType, long objId)
        {
            //проверяем признак глобального администратора
            if (_sc.IsAdmin)
            {
                return true;
            }

            // Stays null for global checks; for objects it is also null when no genealogy is
            // found, which leaves mergedPerms at 0 and fails any nonzero mask.
            B2EntityInfo b2Entity = null;

            //считываем информацию об объекте (проверяемом разрешении)
            // - если это не глобальные разрешения
            if (objType != B2EntityType.None)
            {
                b2Entity = GetObjectGenealogy(objType, objId);
            }

            //готовим маску проверяемого разрешения
            int mask = perms;
            int mergedPerms = 0;
            switch (objType)
            {
                case B2EntityType.None:
                    //--добавляем разрешения из массива по умолчанию (базового набора - BasePermBlock)
                    mergedPerms = CalcPermissions(PermItemType.Global, 0, 0);
                    break;
                case B2EntityType.Org:
                    //--добавляем разрешения на просмотр i2 объекта (т.к. иначе его нет смысла отображать)
                    mask = mask | ((int)OrgPermissions.See);
                    if (b2Entity != null)//в случае объекта, объединяем разрешения для дерева и филиала.
                    {
                        // A branch is evaluated with its parent taxpayer's, the global and its own
                        // branch blocks.
                        mergedPerms = CalcPermissions(b2Entity.IsBranch ? PermItemType.Branch : PermItemType.Org, b2Entity.OrgId, b2Entity.BranchId);
                    }
                    break;
                case B2EntityType.Document:
                    //--добавляем разрешения на просмотр i2 объекта (т.к. иначе его нет смысла отображать)
                    mask = mask | ((int)DocPermissions.See);
                    if (b2Entity != null)
                    {
                        // Branch id 0 is passed, so this path applies the global root and
                        // organisation blocks but never branch blocks, whereas IsGrantForDocType
                        // passes its branch id through.
                        mergedPerms = CalcPermissionsForDoc(b2Entity.OrgId, 0, b2Entity.DocTypeId);
                    }
                    break;
            }

            // Example: mask 0b101 with mergedPerms 0b111 passes; with 0b011 it fails because bit
            // 0b100 is missing.
            return ((mergedPerms & mask) == mask);
        }

        /// <summary>
        /// Resolves an object's organisation, branch and document type, using the shared cache
        /// keyed by the enum name and id, such as Document_42.
        /// </summary>
        private static B2EntityInfo GetObjectGenealogy(B2EntityType objType, long objId)
        {
            string key = objType + "_" + objId;
            B2EntityInfo b2EntityInfo = _cache.Get(key) as B2EntityInfo;
            if (b2EntityInfo != null)
            {
                return b2EntityInfo;
            }

            //считываем генеалогию из базы данных
            b2EntityInfo = SecContextFactory.GetGenealogy(objType, objId);

            // Entries expire 5 seconds after being added, so genealogy changes become visible
            // within that window.
            CacheItemPolicy policy = new CacheItemPolicy()
            {
                AbsoluteExpiration = System.DateTime.Now.AddMilliseconds(5000),

            };

            // Add keeps an existing entry when another thread cached the same key first. This call
            // returns its own freshly read copy either way. A missing object is not cached (the
            // cache takes no null) and is returned as null.
            if (b2EntityInfo != null)
            {
                _cache.Add(key, b2EntityInfo, policy);
            }

            return b2EntityInfo;

        }

        /// <summary>
        /// Starts from the base block's value for the item type and lets each known role overwrite
        /// bits in the order of the user's role list; role ids absent from the context's role map
        /// are skipped. A null base block yields 0, which denies every non-admin check with a
        /// nonzero mask.
        /// </summary>
        private int CalcPermissions(PermItemType permItemType, int taxPayerId, int branchId)
        {
            if (_sc.BasePermBlock == null)
            {
                return 0;
            }
            var mergedPerms = _sc.BasePermBlock.GetValue(permItemType);
            foreach (var roleId in _sc.CurrentUser.UserRoles)
            {
                RoleInfo role = null;
                if (_sc.Roles.TryGetValue(roleId, out role))
                {
                    CalcRolePermissions(role, ref mergedPerms, permItemType, taxPayerId, branchId);
                }
            }
            return mergedPerms;
        }

        private void CalcRolePermissions(RoleInfo role, ref int perms,
            PermItemType permItemType, int orgId, int branchId)
        {
            if (role == null)
            {
                return;
            }

            // Blocks go from least to most specific, so a branch block's masked bits override the
            // organisation's, which override the global root's.
            switch (permItemType)
            {
                case PermItemType.Global:
                    //--проверяем назначенные разрешения
                    // - для глобальных разрешений
                    CalcBlockListPermissions(role, ref perms,PermBlockType.GlobalRoot, 0, permItemType);
                    break;
                case PermItemType.Org:
                    //--проверяем назначенные разрешения
                    // - для глобальных разрешений
                    CalcBlockListPermissions(role, ref perms, PermBlockType.GlobalRoot, 0, permItemType);
                    // - для дерева (данного)
                    CalcBlockListPermissions(role, ref perms, PermBlockType.OrgBlock, orgId, permItemType);
                    break;
                case PermItemType.Branch:
                    //--проверяем назначенные разрешения
                    // - для глобальных разрешений
                    CalcBlockListPermissions(role, ref perms, PermBlockType.GlobalRoot, 0, permItemType);
                    // - для дерева (родительского для подразделения)
                    CalcBlockListPermissions(role, ref perms, PermBlockType.OrgBlock, orgId, permItemType);
                    // - для подразделения (данного)
                    CalcBlockListPermissions(role, ref perms, PermBlockType.BranchBlock, branchId, permItemType);
                    break;
            }
        }

        private void CalcBlockListPermissions(RoleInfo role, ref int perms, 
            PermBlockType permBlockType, int objectId, PermItemType permItemType)
        {
            // A role without a block dictionary contributes nothing and leaves perms unchanged.
            if (role.BlockDict == null)
            {
                return;
            }

            List<PermBlockInfo> permBlockList = null;
            // Blocks are looked up by block type and object id; GlobalRoot always uses id 0.
            if (role.BlockDict.TryGetValue(
                    PermBlockInfo.GetKey(permBlockType, objectId),
                    out permBlockList)
                )
            {
                foreach (var permBlock in permBlockList)
                {
                    // отдельно считаем разрешения, как они назначены (простой набор разрешений)
                    CalcBlockPermissions(permBlock, permItemType, ref perms);
                }

            }
        }

        private void CalcBlockPermissions(
            PermBlockInfo block, PermItemType permItemType, ref int perms)
        {
            if (block == null)
            {
                return;
            }

            // A zero mask means the block has no say over this item type, so perms are left as
            // they are.
            int mask = block.GetMask(permItemType);
            if (mask != 0)
            {
                var blockPerms = block.GetValue(permItemType);
                // Masked bits are replaced, not ORed, so a block can revoke bits as well as grant
                // them. Example: perms 0110, mask 0011, value 0001 gives 0100 | 0001 = 0101.
                perms = (perms & (~mask)) | ((blockPerms & mask));
            }
        }

        /// <summary>
        /// Same layering as CalcPermissions, but the base value comes from the document type, and
        /// role blocks contribute only through their Docs multi-blocks matching that type.
        /// </summary>
        private int CalcPermissionsForDoc(int taxPayerId, int branchId, int docTypeId)
        {
            if (_sc.BasePermBlock == null)
            {
                return 0;
            }

            var mergedPerms = _sc.BasePermBlock.GetValueForDoc(docTypeId);
            foreach (var roleId in _sc.CurrentUser.UserRoles)
            {
                RoleInfo role = null;
                if (_sc.Roles.TryGetValue(roleId, out role))
                {
                    CalcRolePermissionsForDoc(role, ref mergedPerms, taxPayerId, branchId, docTypeId);
                }
            }
            return mergedPerms;
        }

        private static void CalcRolePermissionsForDoc(RoleInfo role, ref int perms, int orgId, int branchId, int docTypeId)
        {
            if (role == null)
            {
                return;
            }

            //--проверяем назначенные разрешения
            // - для глобальных разрешений
            CalcBlockListPermissionsForDoc(role, ref perms, PermBlockType.GlobalRoot, 0, docTypeId);

            // - для дерева/компании (родительского для филиала)
            CalcBlockListPermissionsForDoc(role, ref perms, PermBlockType.OrgBlock, orgId, docTypeId);

            // - для филиала (подразделения, филиала)
            if (branchId != 0)
            {
                // Branch blocks are applied only for a nonzero branch id.
                CalcBlockListPermissionsForDoc(role, ref perms, PermBlockType.BranchBlock, branchId, docTypeId);
            }
        }

        private static void CalcBlockListPermissionsForDoc(RoleInfo role, ref int perms, PermBlockType permBlockType, int objectId, int docTypeId)
        {
            if (role.BlockDict == null)
            {
                return;
            }

            List<PermBlockInfo> permBlockList = null;
            if (role.BlockDict.TryGetValue(
                    PermBlockInfo.GetKey(permBlockType, objectId),
                    out permBlockList)
               )
            {

                foreach (var permBlock in permBlockList)
                {
                    CalcBlockPermissionsForDoc(permBlock, ref perms, docTypeId);
                }

            }
        }

        /// <summary>
        /// Mirrors the document variant for nomenclature ids and is reached only through
        /// IsGrantForNomenclature.
        /// </summary>
        private static void CalcBlockListPermissionsForNomenc(RoleInfo role,
            ref int perms,
            PermBlockType permBlockType, int objectId, int nomencId)
        {
            if (role.BlockDict == null)
            {
                return;
            }

            List<PermBlockInfo> permBlockList = null;
            if (role.BlockDict.TryGetValue(
                    PermBlockInfo.GetKey(permBlockType, objectId),
                    out permBlockList)
               )
            {

                foreach (var permBlock in permBlockList)
                {
                    CalcBlockPermissionsForNomenc(permBlock, ref perms, nomencId);

                }

            }
        }
        private static void CalcRolePermissionsForNomenc(RoleInfo role, ref int perms, int orgId, int branchId, int nomencId)
        {
            if (role == null)
            {
                return;
            }

            //--проверяем назначенные разрешения
            // - для глобальных разрешений
            CalcBlockListPermissionsForNomenc(role, ref perms, PermBlockType.GlobalRoot, 0, nomencId);

            // - для дерева/компании (родительского для филиала)
            CalcBlockListPermissionsForNomenc(role, ref perms, PermBlockType.OrgBlock, orgId, nomencId);

            // - для филиала (подразделения, филиала)
            if (branchId != 0)
            {
                CalcBlockListPermissionsForNomenc(role, ref perms, PermBlockType.BranchBlock, branchId, nomencId);
            }

        }


        /// <summary>
        /// Only multi-blocks of item type Docs that match the document type are applied, in list
        /// order, so a later match overrides earlier ones on shared mask bits.
        /// </summary>
        private static void CalcBlockPermissionsForDoc(PermBlockInfo block, ref int perms, int docTypeId)
        {

            // считаем разрешения по правилам блокировок
            if (block.MultiBlocks == null)
            {
                return;
            }
            foreach (var permMultiBlock in block.MultiBlocks)
            {
                if (permMultiBlock.ItemType != PermItemType.Docs)
                {
                    continue;
                }

                if (permMultiBlock.IsDocMatch(docTypeId))
                {
                    CalcMultiBlockPermissions(permMultiBlock, ref perms);
                }
            }

        }

        private static void CalcBlockPermissionsForNomenc(PermBlockInfo block, ref int perms, int nomencId)
        {
            // считаем разрешения по правилам блокировок
            if (block.MultiBlocks == null)
            {
                return;
            }
            foreach (var permMultiBlock in block.MultiBlocks)
            {
                // Nomenclature multi-blocks are filtered by ItemType and IsNomencMatch, just as
                // the document filter uses Docs and IsDocMatch.
                if (permMultiBlock.ItemType != PermItemType.Nomenclature)
                {
                    continue;
                }

                if (permMultiBlock.IsNomencMatch(nomencId))
                {
                    CalcMultiBlockPermissions(permMultiBlock, ref perms);
                }
            }

        }
        /// <summary>
        /// Same masked overwrite as CalcBlockPermissions, with the multi-block's M as the mask and
        /// V as the value.
        /// </summary>
        private static void CalcMultiBlockPermissions(PermMultiBlockInfo block, ref int perms)
        {
            perms = (perms & (~block.M)) | ((block.V & block.M));
        }



        /// <summary>
        /// Checks a document type within a given organisation and branch without any genealogy
        /// lookup; a docTypeId of 0 is denied for non-admins.
        /// </summary>
        public bool IsGrantForDocType(DocPermissions perms, int docTypeId, int branchId, int orgId)
        {
            //проверяем признак глобального администратора
            if (_sc.IsAdmin)
            {
                return true;
            }

            //подготовка
            if (docTypeId == 0)
            {
                return false;
            }

            //готовим маску проверяемого разрешения
            int mask = (int)perms;


            // See is always required, as in the document object check.
            mask = mask | ((int)DocPermissions.See);

            var mergedPerms = CalcPermissionsForDoc(orgId, branchId, docTypeId);


            return ((mergedPerms & mask) == mask);
        }


        /// <summary>
        /// Has the same shape as IsGrantForDocType: admins pass, an id of 0 fails, and See is added
        /// to the mask.
        /// </summary>
        internal bool IsGrantForNomenclature(NomenclaturePermissions perms, int nomencId, int branchId, int orgId)
        {
            //проверяем признак глобального администратора
            if (_sc.IsAdmin)
            {
                return true;
            }

            //подготовка
            if (nomencId == 0)
            {
                return false;
            }

            //готовим маску проверяемого разрешения
            int mask = (int)perms;

            //--добавляем разрешения на просмотр i2 объекта (т.к. иначе его нет смысла отображать)
            mask = mask | ((int)NomenclaturePermissions.See);

            var mergedPerms = CalcPermissionsForNomenc(orgId, branchId, nomencId);

            return ((mergedPerms & mask) == mask);
        }

        private int CalcPermissionsForNomenc(int orgId, int branchId, int nomencId)
        {
            if (_sc.BasePermBlock == null)
            {
                return 0;
            }

            // Base value for this nomenclature item, then each role's Nomenclature multi-blocks
            // from the global root, the organisation and, if the id is nonzero, the branch.
            var mergedPerms = _sc.BasePermBlock.GetValueForNomenc(nomencId);
            foreach (var roleId in _sc.CurrentUser.UserRoles)
            {
                RoleInfo role = null;
                if (_sc.Roles.TryGetValue(roleId, out role))
                {
                    CalcRolePermissionsForNomenc(role, ref mergedPerms, orgId, branchId, nomencId);
                }
            }
            return mergedPerms;
        }

    }
}
