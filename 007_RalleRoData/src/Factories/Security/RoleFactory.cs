/*
 * Reads and writes security roles through Entity Framework; each public method opens its own
 * context from DbContextBuilder and disposes it before returning. Role rows map to RoleEdit for
 * editing, with permission blocks loaded and saved by PermBlockFactory on the same context, so one
 * SaveChanges commits a role and its blocks together. GetRolesOfUser builds a runtime view
 * instead: RoleInfo objects whose blocks are grouped in a dictionary by block type and object id.
 * CreateBasePermissions seeds an implicit role with a fixed name and links it to every regular
 * user, and GetBaseRole and NewUserRole find that role by the same type and name.
 */
using System.Collections.Generic;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.User.Enums;
using QuasaNex.Domain.Items.User;
using System;
using System.Data.Entity;
using System.Linq;

namespace RalleRo.Data.Factories.Security
{
    public class RoleFactory
    {
        /// <summary>
        /// Returns roles whose stored RoleType is 0, sorted by name, including disabled ones;
        /// permission blocks are not loaded here.
        /// </summary>
        public List<RoleEdit> GetAllExplicit()
        {
            var result = new List<RoleEdit>();
            using (var db = DbContextBuilder.Build())
            {
                var explRole = 0;
                var dtoList = db.Role.Where(r => r.RoleType == explRole).OrderBy(r => r.Name).ToList();
                foreach (var item in dtoList)
                {
                    result.Add(DtoToEdit(item));
                }
            }

            return result;
        }
        /// <summary>
        /// Uses the same type filter as GetAllExplicit but also drops disabled roles and any id in
        /// exceptList, so an empty exceptList excludes nothing.
        /// </summary>
        public object GetActualRoles(List<int> exceptList)
        {
            var result = new List<RoleEdit>();
            using (var db = DbContextBuilder.Build())
            {
                var dtoList = db.Role.Where(r => r.RoleType == 0 && r.Enabled == true && exceptList.Contains(r.Id) == false)
                    .OrderBy(r => r.Name).ToList();
                foreach (var item in dtoList)
                {
                    result.Add(DtoToEdit(item));
                }
            }

            return result;
        }

        /// <summary>
        /// Maps a Role row to RoleEdit, inverting Enabled into Disabled; RoleType must be non-null
        /// in the row, because reading .Value on an empty nullable throws
        /// InvalidOperationException.
        /// </summary>
        private RoleEdit DtoToEdit(Role item)
        {
            return new RoleEdit
            {
                Id = item.Id,
                Name = item.Name,
                Comment = item.Comment,
                Disabled = !item.Enabled,
                RoleType = (RoleType)item.RoleType.Value,
                Alias = item.Alias,
            };
        }

        /// <summary>
        /// Returns null when no role has the id, and SingleOrDefault would throw if two rows shared
        /// it; the permission blocks are fetched while the context is still open, since
        /// PermBlockFactory works on that same context.
        /// </summary>
        public RoleEdit Get(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                var dto = db.Role.SingleOrDefault(r => r.Id == id);
                if (dto == null)
                {
                    return null;
                }

                var result = DtoToEdit(dto);
                result.RolePermBlocks = new PermBlockFactory(db).FetchList(dto.Id);
                return result;
            }
        }

        /// <summary>
        /// Id 0 marks a role not yet stored: it is inserted and the database assigns its key; any
        /// other id updates the existing row.
        /// </summary>
        public void Save(RoleEdit obj)
        {
            if (obj.Id == 0)
            {
                Insert(obj);
            }
            else
            {
                Update(obj);
            }
        }

        /// <summary>
        /// The new Role's Id stays 0 until SaveChanges, so SaveList receives the entity itself and
        /// can link blocks to it by reference, and the single SaveChanges stores role and blocks in
        /// one transaction.
        /// </summary>
        private void Insert(RoleEdit obj)
        {
            using (var db = DbContextBuilder.Build())
            {
                var dto = new Role
                {
                    Comment = obj.Comment,
                    Enabled = !obj.Disabled,
                    Name = obj.Name,
                    RoleType = (int)obj.RoleType,
                };
                db.Role.Add(dto);

                new PermBlockFactory(db).SaveList(dto, obj.RolePermBlocks);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Does nothing when the role no longer exists. Only enabled state, name and comment are
        /// written, so RoleType stays as created; blocks are saved through the same context before
        /// the one SaveChanges.
        /// </summary>
        private void Update(RoleEdit obj)
        {
            using (var db = DbContextBuilder.Build())
            {
                var dto = db.Role.FirstOrDefault(r => r.Id == obj.Id);
                if (dto == null)
                {
                    return;
                }

                dto.Enabled = !obj.Disabled;
                dto.Name = obj.Name;
                dto.Comment = obj.Comment;

                new PermBlockFactory(db).SaveList(dto, obj.RolePermBlocks);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Yields the user's enabled roles with RoleType 0 in UserRole.OrderNum order, each turned
        /// into a RoleInfo carrying its grouped permission blocks; a user with no such roles gets
        /// an empty list.
        /// </summary>
        public List<RoleInfo> GetRolesOfUser(int userId)
        {
            var res = new List<RoleInfo>();

            using (var db = DbContextBuilder.Build())
            {
                var dtoList = db.UserRole.Include(ur => ur.Role)
                    .Where(ur => ur.UserId == userId && ur.Role.Enabled && ur.Role.RoleType == 0)
                    .OrderBy(ur => ur.OrderNum)
                    .Select(ur => ur.Role).ToList();
                GetRole(dtoList, res, db);
            }

            return res;
        }

        private void GetRole(List<Role> dtoList, List<RoleInfo> res, SafeKeepEntities db)
        {
            foreach (var roleDto in dtoList)
            {
                var dto = new RoleInfo();
                dto.Id = roleDto.Id;
                dto.Type = (RoleType)roleDto.RoleType.Value;
                GetPermBlocks(dto, db);
                res.Add(dto);
            }
        }

        /// <summary>
        /// Groups a role's blocks, taken in OrderNum order, under the key PermBlockInfo.GetKey
        /// builds from block type and an object id. A block tied to objects is added under each
        /// object's key, and one without objects goes under object id 0. Example: a type T block on
        /// objects 5 and 9 lands in the lists for (T,5) and (T,9), and a later type T block with no
        /// objects lands under (T,0).
        /// </summary>
        private void GetPermBlocks(RoleInfo role, SafeKeepEntities db)
        {
            var permBlocks = db.PermBlock.Include(b => b.Role)
                .Include(b => b.PermMultiBlock)
                .Include(b => b.PermObject)
                .Where(b => b.RoleId == role.Id)
                .OrderBy(b => b.OrderNum).ToList();

            var dict = new Dictionary<string, List<PermBlockInfo>>();
            foreach (var item in permBlocks)
            {
                var blockInfo = PermBlockFactory.GetInfoFromDto(item, db);
                if (item.PermObject.Any())
                {
                    foreach (var obj in item.PermObject)
                    {
                        var key = PermBlockInfo.GetKey(blockInfo.BlockType, obj.ObjectId.Value);
                        List<PermBlockInfo> val = null;
                        if (dict.TryGetValue(key, out val))
                        {
                            val.Add(blockInfo);
                        }
                        else
                        {
                            dict.Add(key, new List<PermBlockInfo> { blockInfo });
                        }
                    }
                }
                else
                {
                    var key = PermBlockInfo.GetKey(blockInfo.BlockType, 0);
                    List<PermBlockInfo> val = null;
                    if (dict.TryGetValue(key, out val))
                    {
                        val.Add(blockInfo);
                    }
                    else
                    {
                        dict.Add(key, new List<PermBlockInfo> { blockInfo });
                    }
                }
            }
            role.BlockDict = dict;
        }

        public RoleEdit Create()
        {
            return new RoleEdit
            {
                RoleType = RoleType.Explicit
            };
        }

        /// <summary>
        /// Tells whether another RoleType 0 role already uses the name, ignoring case; the caller's
        /// own id is excluded so a role being edited doesn't clash with itself.
        /// </summary>
        public bool CheckExist(string name, int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                return db.Role.Any(r => r.RoleType == 0 && r.Name.ToUpper() == name.ToUpper() && r.Id != id);
            }
        }

        /// <summary>
        /// Loads the role with its blocks, deletes each block through PermBlockFactory, then
        /// removes the role; one SaveChanges commits all of it, and a missing id is ignored.
        /// </summary>
        public void Delete(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                var dto = db.Role.Include(r => r.PermBlock)
                    .FirstOrDefault(r => r.Id == id);
                if (dto == null)
                {
                    return;
                }
                
                var permFactory = new PermBlockFactory(db);
                // Ids are copied to a list first, so the loop doesn't enumerate the navigation
                // collection while blocks are deleted through the same context.
                foreach (var pb in dto.PermBlock.Select(r => r.Id).ToList())
                {
                    permFactory.Delete(pb);
                }
                db.Role.Remove(dto);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Builds an unsaved user-role link and returns null if the role doesn't exist. IsBaseRole
        /// is computed in memory after loading, so the role must be Implicit and its name must
        /// equal the base name exactly, case included.
        /// </summary>
        public UserRoleEdit NewUserRole(int userId, int selectedRoleId)
        {
            UserRoleEdit result = null;
            using (var db = DbContextBuilder.Build())
            {
                var selectedRole = db.Role.FirstOrDefault(r => r.Id == selectedRoleId);
                if (selectedRole != null)
                {
                    var baseRoleType = (int)RoleType.Implicit;
                    result = new UserRoleEdit
                    {
                        UserId = userId,
                        RoleId = selectedRole.Id,
                        RoleComment = selectedRole.Comment,
                        RoleName = selectedRole.Name,
                        IsBaseRole = selectedRole.RoleType == baseRoleType && selectedRole.Name == "Базовая роль",
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// Seeds the base role once: if an Implicit role with the base name exists, ignoring case,
        /// nothing happens. Otherwise the role, its block, two multi-blocks and one UserRole per
        /// UserType.User user are wired through navigation properties, so no ids are needed before
        /// the single SaveChanges stores them together.
        /// </summary>
        public void CreateBasePermissions()
        {
            using (var db = DbContextBuilder.Build())
            {
                var baseRoleType = (int)RoleType.Implicit;
                //Если в БД не заведена базовая роль
                if (db.Role.Any(r => r.RoleType == baseRoleType && r.Name.ToLower() == "Базовая роль".ToLower()) == false)
                {
                    var baseRole = new Role
                    {
                        Name = "Базовая роль",
                        Comment = "Базовая роль для всех пользователей",
                        Enabled = true,
                        RoleType = baseRoleType,
                    };

                    db.Role.Add(baseRole);

                    var baseBlock = new PermBlock
                    {
                        AreaType = 1,
                        BlockType = 1,
                        OrderNum = 1,

                        Role = baseRole,

                        M1 = -1,
                        V1 = (int)GlobalPermissionHelper.AllCurrent,
                        M2 = -1, 
                        V2 = 3,
                        M3 = -1,
                        V3 = -1,
                        M4 = -1,
                        V4 = -1,
                        M5 = -1,
                        V5 = -1
                    };
                    db.PermBlock.Add(baseBlock);

                    db.PermMultiBlock.Add(new PermMultiBlock()
                        {
                            //Действующая организация
                            M = -1,
                            V = 7,
                            OrderNum = 1,
                            PermBlock = baseBlock,
                            AreaType = 1,
                            ItemType = (int)PermItemType.Org,
                        }
                    );
                    db.PermMultiBlock.Add(new PermMultiBlock()
                    {
                        //Действующее направление
                        M = -1,
                        V = 7,
                        OrderNum = 1,
                        PermBlock = baseBlock,
                        AreaType = 1,
                        ItemType = (int)PermItemType.Direction,
                    });

                    var regularType = (int)UserType.User;
                    foreach (var user in db.User.Where(u => u.UserType == regularType).ToList())
                    {
                        db.UserRole.Add(new UserRole
                        {
                            //Базовая роль - в самой первой занимаемой позиции
                            OrderNum = 1,
                            Role = baseRole,
                            User = user,
                        });
                    }
                    db.SaveChanges();

                }
            }
        }

        /// <summary>
        /// Finds the base role by type and name in one context, then calls Get, which opens a
        /// second context to load it with its permission blocks; returns null when it hasn't been
        /// seeded.
        /// </summary>
        public RoleEdit GetBaseRole()
        {
            Role dto = null;
            using (var db = DbContextBuilder.Build())
            {
                var globalRoleType = (int)RoleType.Implicit;
                dto = db.Role.FirstOrDefault(r => r.RoleType == globalRoleType && r.Name == "Базовая роль");
            }

            if (dto != null)
            {
                return Get(dto.Id);
            }
            return null;
        }
    }
}
