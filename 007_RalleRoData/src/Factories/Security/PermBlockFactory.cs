/*
 * Reads and writes a role's permission blocks and converts between their entity rows and the
 * PermBlockEdit and PermBlockInfo models. Each block carries multi-blocks, nomenclature and
 * doc-type links, and permission objects. Instance methods work on the context passed to the
 * constructor, and their inserts and deletes are only staged there until that context is saved.
 * UpdateObject and the static readers open their own context through DbContextBuilder. SaveList
 * drives a role save: it removes blocks missing from the incoming list, then inserts blocks with
 * Id 0 and updates the rest, with child collections handed to PermMultiBlockFactory and
 * PermObjectFactory on the context the block is written through.
 */
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace RalleRo.Data.Factories.Security
{
    public class PermBlockFactory
    {
        /// <summary>
        /// Shared context for instance methods; Delete and InsertObject stage changes on it without
        /// calling SaveChanges.
        /// </summary>
        private SafeKeepEntities _db;

        public PermBlockFactory(SafeKeepEntities db) { _db = db; }

        /// <summary>
        /// Loads the block of the base role (role type 1 with the fixed name in the query) together
        /// with its role, multi-blocks and objects, and returns null when no such block exists. The
        /// block itself is read through a local context, but ConvertDtoToEdit loads its child lists
        /// through the injected _db.
        /// </summary>
        public PermBlockEdit FetchBasePermBlockEdit()
        {
            PermBlockEdit permBlockEdit = null;

            using (var db = DbContextBuilder.Build())
            {
                int roleTypeBase = 1;
                var obj = db.PermBlock
                    .Include(b => b.Role)
                    .Include(b => b.PermMultiBlock)
                    .Include(b => b.PermObject)
                    .FirstOrDefault(b => b.Role.RoleType == roleTypeBase && b.Role.Name == "Базовая роль");

                if (obj != null)
                {
                    permBlockEdit = ConvertDtoToEdit(obj);
                }
            }

            return permBlockEdit;
        }

        /// <summary>
        /// Static counterpart that needs no instance: finds the same base-role block and builds the
        /// read-only info model, passing the local context on so multi-block links are queried
        /// before it is disposed.
        /// </summary>
        public static PermBlockInfo FetchBasePermBlockInfo()
        {
            PermBlockInfo permBlockInfo = null;

            PermBlock obj = null;

            using (var db = DbContextBuilder.Build())
            {
                int roleTypeBase = 1;
                obj = db.PermBlock
                    .Include(b => b.Role)
                    .Include(b => b.PermMultiBlock)
                    .FirstOrDefault(b => b.Role.RoleType == roleTypeBase && b.Role.Name == "Базовая роль");

                if (obj != null)
                {
                    permBlockInfo = GetInfoFromDto(obj, db);
                }
            }

            return permBlockInfo;
        }

        /// <summary>
        /// Every nullable column is read with .Value, so a null AreaType, BlockType, OrderNum,
        /// RoleId or any M/V column throws InvalidOperationException here, whereas ConvertDtoToEdit
        /// turns null M/V values into 0.
        /// </summary>
        public static PermBlockInfo GetInfoFromDto(PermBlock permB, SafeKeepEntities db)
        {
            var permBlockInfo = new PermBlockInfo()
            {
                Id = permB.Id,
                AreaType = (PermBlockAreaType)permB.AreaType.Value,
                BlockType = (PermBlockType)permB.BlockType.Value,
                OrderNum = permB.OrderNum.Value,
                M1 = permB.M1.Value,
                V1 = permB.V1.Value,
                M2 = permB.M2.Value,
                V2 = permB.V2.Value,
                M3 = permB.M3.Value,
                V3 = permB.V3.Value,
                M4 = permB.M4.Value,
                V4 = permB.V4.Value,
                M5 = permB.M5.Value,
                V5 = permB.V5.Value,
                RoleId = permB.RoleId.Value,
                MultiBlocks = LoadMultiBlockInfoList(permB, db)
            };

            return permBlockInfo;
        }

        /// <summary>
        /// Returns an empty list for a null block or a null collection; otherwise one info per
        /// multi-block in ascending OrderNum.
        /// </summary>
        private static List<PermMultiBlockInfo> LoadMultiBlockInfoList(PermBlock dto, SafeKeepEntities db)
        {
            var permMultiBlockInfoList = new List<PermMultiBlockInfo>();

            if (dto != null && dto.PermMultiBlock != null)
            {
                foreach (PermMultiBlock dtoMultiB in dto.PermMultiBlock.OrderBy(b => b.OrderNum))
                {
                    var perm = LoadPermMultiBlockInfo(dtoMultiB, db);
                    permMultiBlockInfoList.Add(perm);
                }
            }

            return permMultiBlockInfoList;
        }

        private static PermMultiBlockInfo LoadPermMultiBlockInfo(PermMultiBlock dtoMultiB, SafeKeepEntities db)
        {
            var info =
                new PermMultiBlockInfo()
                {
                    Id = dtoMultiB.Id,
                    ItemType = (PermItemType)dtoMultiB.ItemType
                };

            // The raw AreaType column is read as a doc area for Docs items and as a nomenclature
            // area for Nomenclature items, and the other property gets 0; for example, a Docs row
            // with AreaType 2 gets AreaType 2 and NomencAreaType 0.
            info.AreaType = info.ItemType == PermItemType.Docs ? (PermDocAreaType)dtoMultiB.AreaType : 0;
            info.NomencAreaType = info.ItemType == PermItemType.Nomenclature ? (PermNomencAreaType)dtoMultiB.AreaType : 0;
            info.OrderNum = dtoMultiB.OrderNum;
            info.PermBlockId = dtoMultiB.PermBlockId;
            info.M = dtoMultiB.M;
            info.V = dtoMultiB.V;

            // Each multi-block costs two more queries on the given context, one per link table.
            info.PermDocTypes = LoadPermDocTypeDict(info.Id, db);
            info.PermNomenclature = LoadPermNomencDict(info.Id, db);

            return info;
        }

        /// <summary>
        /// Key and value are both DocTypeId, so the dictionary acts as a set: rows with DocTypeId 3
        /// and 7 give {3:3, 7:7}. Two rows with the same DocTypeId in one multi-block make
        /// ToDictionary throw ArgumentException.
        /// </summary>
        public static Dictionary<int, int> LoadPermDocTypeDict(int multiBlockId, SafeKeepEntities db)
        {
            var dict = db.PermDocType.Where(d => d.PermMultiBlockId == multiBlockId).ToList().ToDictionary(dto => dto.DocTypeId, dto => dto.DocTypeId);
            return dict;
        }

        /// <summary>
        /// Same set-like dictionary as LoadPermDocTypeDict, keyed by NomenclatureId, with the same
        /// failure on duplicate ids.
        /// </summary>
        public static Dictionary<int, int> LoadPermNomencDict(int multiBlockId, SafeKeepEntities db)
        {
            var dict = db.PermNomenclature.Where(d => d.PermMultiBlockId == multiBlockId).ToList().ToDictionary(dto => dto.NomenclatureId, dto => dto.NomenclatureId);
            return dict;
        }

        /// <summary>
        /// Requires non-null AreaType, BlockType, OrderNum and RoleId and a loaded Role; child
        /// lists come from the injected _db, and the display text is set last because it reads the
        /// loaded PermObjects.
        /// </summary>
        private PermBlockEdit ConvertDtoToEdit(PermBlock permB)
        {
            PermBlockEdit edit = new PermBlockEdit()
            {
                Id = permB.Id,
                AreaType = (PermBlockAreaType)permB.AreaType.Value,
                BlockType = (PermBlockType)permB.BlockType.Value,
                OrderNum = permB.OrderNum.Value,
                M1 = permB.M1.GetValueOrDefault(),
                V1 = permB.V1.GetValueOrDefault(),
                M2 = permB.M2.GetValueOrDefault(),
                V2 = permB.V2.GetValueOrDefault(),
                M3 = permB.M3.GetValueOrDefault(),
                V3 = permB.V3.GetValueOrDefault(),
                M4 = permB.M4.GetValueOrDefault(),
                V4 = permB.V4.GetValueOrDefault(),
                M5 = permB.M5.GetValueOrDefault(),
                V5 = permB.V5.GetValueOrDefault(),
                RoleId = permB.RoleId.Value,
                RoleName = permB.Role.Name,
                MultiBlocks = new PermMultiBlockFactory(_db).LoadMultiBlockList(permB),
                MultiBlocksNomenc = new PermMultiBlockFactory(_db).LoadMultiBlockNomencList(permB),
                PermObjects = new PermObjectFactory(_db).LoadPermObjectList(permB),
            };

            RefreshDisplayText(edit);

            return edit;
        }

        /// <summary>
        /// Sets TaxPayer as display text. UserRoot gets a fixed label, and an OrgBlock with more
        /// than one object gets a count label, so 3 objects give the label followed by 3. An
        /// OrgBlock with exactly one object gets the subject text for its ObjectId unless that text
        /// is blank. Other block types, and an OrgBlock with no objects, keep their existing
        /// TaxPayer.
        /// </summary>
        public static void RefreshDisplayText(PermBlockEdit obj)
        {
            switch (obj.BlockType)
            {
                case PermBlockType.UserRoot:
                    obj.TaxPayer = "Права роли";
                    break;
                case PermBlockType.BranchBlock:
                    break;
                case PermBlockType.OrgBlock:
                    if (obj.PermObjects.Count > 1)
                    {
                        obj.TaxPayer = "Количество: " + obj.PermObjects.Count.ToString();
                    }
                    else
                    {
                        if (obj.PermObjects.Count == 1)
                        {
                            string txt = new SubjectFactory().SubjectInfo((int)obj.PermObjects.First().ObjectId);

                            if (!string.IsNullOrWhiteSpace(txt))
                            {
                                obj.TaxPayer = txt;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletions run before saves, so blocks dropped from the list are removed first; blocks
        /// with Id 0 are then inserted and the rest updated. Deletes and inserts are staged on _db,
        /// while each update commits at once on its own context.
        /// </summary>
        internal void SaveList(Role dtoRole, List<PermBlockEdit> rolePermBlocks)
        {
            foreach (var dtoPermBlock in GetDeletedList(dtoRole, rolePermBlocks))
            {
                Delete(dtoPermBlock.Id);
            }

            foreach (var objPermBlock in rolePermBlocks)
            {
                Save(dtoRole, objPermBlock);
            }
        }

        /// <summary>
        /// Removes a block and everything under it, children before parents: the doc-type and
        /// nomenclature links of each multi-block (one query per multi-block and table), then the
        /// multi-blocks, the permission objects and the block. An unknown id does nothing, and all
        /// removals are only staged on _db.
        /// </summary>
        public void Delete(int id)
        {
            var dto = _db.PermBlock.Include(b => b.PermMultiBlock).Include(b => b.PermObject).SingleOrDefault(b => b.Id == id);
            if (dto != null)
            {
                var docTypes =
                    dto
                    .PermMultiBlock
                    .Select(b2NPermMultiBlock => b2NPermMultiBlock.Id)
                    .SelectMany(pmbId => _db.PermDocType.Where(dt => dt.PermMultiBlockId == pmbId).ToList())
                    .ToList();

                var permNomenclatures =
                    dto
                    .PermMultiBlock
                    .Select(b2NPermMultiBlock => b2NPermMultiBlock.Id)
                    .SelectMany(pmbId => _db.PermNomenclature.Where(dt => dt.PermMultiBlockId == pmbId).ToList())
                    .ToList();

                _db.PermDocType.RemoveRange(docTypes);
                _db.PermNomenclature.RemoveRange(permNomenclatures);
                _db.PermMultiBlock.RemoveRange(dto.PermMultiBlock);
                _db.PermObject.RemoveRange(dto.PermObject);
                _db.PermBlock.Remove(dto);
            }
        }


        /// <summary>
        /// A role block is kept exactly when some incoming block shares its Id, so an empty
        /// incoming list marks every loaded block of the role for deletion.
        /// </summary>
        private List<PermBlock> GetDeletedList(Role dtoRole, List<PermBlockEdit> rolePermBlocks)
        {
            var result = new List<PermBlock>();

            var idList = rolePermBlocks.Select(r => r.Id).ToList();
            result.AddRange(dtoRole.PermBlock.Where(r => !idList.Contains(r.Id)));

            return result;
        }

        /// <summary>
        /// A role without blocks yields an empty list; otherwise the blocks come highest OrderNum
        /// first.
        /// </summary>
        internal List<PermBlockEdit> FetchList(int roleId)
        {
            var permBlocks = new List<PermBlockEdit>();

            foreach (var dtoPermBlock in _db.PermBlock.Include(b => b.Role).Include(b => b.PermMultiBlock).Include(b => b.PermObject)
                .Where(b => b.RoleId == roleId).OrderByDescending(b => b.OrderNum).ToList())
            {
                var objPermBlock = ConvertDtoToEdit(dtoPermBlock);
                permBlocks.Add(objPermBlock);
            }

            return permBlocks;
        }

        /// <summary>
        /// Id 0 marks a block not yet stored.
        /// </summary>
        public void Save(Role dtoRole, PermBlockEdit obj)
        {
            if (obj.Id == 0)
            {
                InsertObject(dtoRole, obj);
            }
            else
            {
                UpdateObject(obj);
            }
        }

        /// <summary>
        /// The unsaved entity is handed to the child factories so their rows can reference it
        /// before it has a key; nothing is written until _db is saved.
        /// </summary>
        private void InsertObject(Role dtoRole, PermBlockEdit obj)
        {
            var dto = new PermBlock()
            {
                Id = obj.Id,
                RoleId = obj.RoleId,

                AreaType = (int)obj.AreaType,
                BlockType = (int)obj.BlockType,
                M1 = obj.M1,
                V1 = obj.V1,
                M2 = obj.M2,
                V2 = obj.V2,
                M3 = obj.M3,
                V3 = obj.V3,
                M4 = obj.M4,
                V4 = obj.V4,
                M5 = obj.M5,
                V5 = obj.V5,
                OrderNum = obj.OrderNum
            };

            _db.PermBlock.Add(dto);

            new PermMultiBlockFactory(_db).SaveList(dto, obj.MultiBlocks);

            new PermMultiBlockFactory(_db).SaveNomencList(dto, obj.MultiBlocksNomenc);

            new PermObjectFactory(_db).SaveList(dto, obj.PermObjects);
        }

        /// <summary>
        /// Writes through a separate context and commits with its own SaveChanges, independent of
        /// _db. RoleId is not changed, and if the block no longer exists nothing is written.
        /// </summary>
        private void UpdateObject(PermBlockEdit objBlock)
        {
            using (var db = DbContextBuilder.Build())
            {
                var dto = db.PermBlock
                    .Include(p => p.PermMultiBlock)
                    .Include(p => p.PermObject)
                    .FirstOrDefault(p => p.Id == objBlock.Id);
                if (dto != null)
                {
                    dto.AreaType = (int?)objBlock.AreaType;
                    dto.BlockType = (int?)objBlock.BlockType;
                    dto.M1 = objBlock.M1;
                    dto.V1 = objBlock.V1;
                    dto.M2 = objBlock.M2;
                    dto.V2 = objBlock.V2;
                    dto.M3 = objBlock.M3;
                    dto.V3 = objBlock.V3;
                    dto.M4 = objBlock.M4;
                    dto.V4 = objBlock.V4;
                    dto.M5 = objBlock.M5;
                    dto.V5 = objBlock.V5;
                    dto.OrderNum = objBlock.OrderNum;

                    // Child factories get this local context so their changes go into the same
                    // SaveChanges as the block.
                    new PermMultiBlockFactory(db).SaveList(dto, objBlock.MultiBlocks);

                    new PermMultiBlockFactory(db).SaveNomencList(dto, objBlock.MultiBlocksNomenc);

                    new PermObjectFactory(db).SaveList(dto, objBlock.PermObjects);

                    db.SaveChanges();
                }
            }

        }
    }
}
