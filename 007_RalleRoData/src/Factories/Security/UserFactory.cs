/*
 * Reads and writes application user accounts and their role bindings through Entity Framework.
 * Each public method opens its own context from DbContextBuilder and disposes it before returning.
 * Editing starts with Create or Get, which build a UserIdentity, and ends with Save, which inserts
 * when ID is 0 and updates otherwise; SetUser and UpdateUser are a second write path that can
 * resolve roles by RoleType. Listings come from GetAllUsers, GetUsers and GetUserInfoList, which
 * flatten names and roles into display strings. Many methods catch exceptions, log them and return
 * 0, false or null, so those values can mean a failure as well as an empty result.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using Autofac;
using NLog;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.User.Enums;
using QuasaNex.Domain.Items.User;
using QuasaNex.Interface;

namespace RalleRo.Data.Factories.Security
{
    public class UserFactory : DbFactory
    {
        /// <summary>
        /// Inserts a user built from the identity's fields, including Enabled, then its role
        /// bindings, and returns the new ID; any exception is logged and gives 0.
        /// </summary>
        public int SetUser(UserIdentity user)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var cUser = new User()
                    {
                        Comment = user.Comment,
                        Email = user.Email,
                        Enabled = user.Enabled,
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        PatrName = user.PatrName,
                        UserName = user.UserName,
                        UserPassword = user.UserPassword,
                        UserType = user.UserType
                    };
                    context.User.Add(cUser);
                    // Saved first so the store assigns cUser.ID, which each role row below needs;
                    // by the second save the user row is already stored.
                    context.SaveChanges();

                    // All roles are loaded once so the lookup for each binding runs in memory.
                    var roles = context.Role.ToList();
                    foreach (var item in user.UserRoles)
                    {
                        // A binding with Id 0 is resolved to the first role whose RoleType equals
                        // its RoleType; a nonzero Id is taken as the role ID itself. When no role
                        // matches, roleId is null, .Value throws and the catch returns 0.
                        var roleId = item.Id == 0 ? roles.FirstOrDefault(f => f.RoleType == (int?) item.RoleType)?.Id : item.Id;
                        context.UserRole.Add(new UserRole()
                        {
                            RoleId = roleId.Value,
                            UserId = cUser.ID,
                            OrderNum = item.Order
                        });
                    }

                    context.SaveChanges();

                    return cUser.ID;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return 0;
            }
        }

        /// <summary>
        /// Loads one user for editing, or returns null when no row has that ID.
        /// </summary>
        public UserIdentity Get(int userId)
        {
            using (var context = DbContextBuilder.Build())
            {

                var userEntity = context.User.FirstOrDefault(u => u.ID == userId);
                if (userEntity == null)
                {
                    return null;
                }

                // The stored password is never returned: a non-empty one becomes the mask "*****",
                // which UpdateObject recognises by trimming asterisks, so the stored value is
                // kept.
                var info = new UserIdentity()
                {
                    ID = userEntity.ID,
                    Comment = userEntity.Comment,
                    UserName = userEntity.UserName,
                    Disabled = !userEntity.Enabled,
                    Enabled = userEntity.Enabled,
                    Email = userEntity.Email,
                    FirstName = userEntity.FirstName,
                    LastName = userEntity.LastName,
                    PatrName = userEntity.PatrName,
                    DomainUser = userEntity.DomainUser,
                    UserPassword = string.IsNullOrEmpty(userEntity.UserPassword) ? string.Empty : "*****",
                    UserType = userEntity.UserType
                };

                // Bindings come highest OrderNum first; Id here is the binding's own ID, while
                // GetUsers fills Id with the role ID.
                var rolesEntities = context.UserRole.Include(ur => ur.Role).Where(ur => ur.UserId == userId)
                    .OrderByDescending(ur => ur.OrderNum).ToList();

                foreach (var item in rolesEntities)
                {
                    // IsBaseRole marks the implicit role whose name equals the literal, the same
                    // literal Create and SetAdminPowers look up.
                    info.UserRoles.Add(new UserRoleEdit()
                    {
                        Id = item.Id,
                        RoleComment = item.Role.Comment,
                        Enabled = item.Role.Enabled,
                        Order = item.OrderNum.Value,
                        RoleId = item.RoleId,
                        RoleName = item.Role.Name,
                        UserId = item.UserId,
                        IsBaseRole = item.Role.RoleType == (int)RoleType.Implicit && item.Role.Name == "Базовая роль"
                    }
                    );
                }
                return info;
            }
        }

        public List<UserInfo> GetAllOrdinarUsers()
        {
            return GetAllUsers(UserType.User);
        }

        /// <summary>
        /// The admin listing also includes BlindAdmin accounts, as chosen in GetAllUsers.
        /// </summary>
        public List<UserInfo> GetAllAdmins()
        {
            return GetAllUsers(UserType.Admin);
        }

        /// <summary>
        /// ID 0 marks an unsaved identity, such as one from Create; both branches return the user
        /// ID, and the update branch returns 0 when the row no longer exists.
        /// </summary>
        public int Save(UserIdentity edit)
        {
            if (edit.ID == 0)
            {
                return InsertObject(edit);
            }
            else
            {
                return UpdateObject(edit);
            }
        }

        /// <summary>
        /// Copies the editable fields onto the tracked row and replaces all role bindings in one
        /// SaveChanges.
        /// </summary>
        private int UpdateObject(UserIdentity obj)
        {
            using (var db = DbContextBuilder.Build())
            {
                var userEntity = db.User.Include(u => u.UserRole).FirstOrDefault(u => u.ID == obj.ID);
                if (userEntity == null)
                {
                    return 0;
                }

                // Enabled comes from Disabled here, whereas SetUser and UpdateUser read Enabled.
                userEntity.Enabled = !obj.Disabled;
                userEntity.Email = obj.Email;
                userEntity.Comment = obj.Comment;
                userEntity.FirstName = obj.FirstName;
                userEntity.LastName = obj.LastName;
                userEntity.PatrName = obj.PatrName;
                userEntity.UserName = obj.UserName;
                userEntity.UserType = obj.UserType;
                userEntity.DomainUser = obj.DomainUser;

                // Domain users keep no local password, so any stored one is cleared.
                if (obj.DomainUser)
                {
                    userEntity.UserPassword = string.Empty;
                }
                else
                {
                    // Trimming asterisks turns the mask from Get, or an empty entry, into empty
                    // text, so the stored password stays. For example, "*****" keeps it, while
                    // "ab*" trims to "ab" and the full "ab*" is stored.
                    if (!String.IsNullOrEmpty(obj.UserPassword.Trim('*')))
                    {
                        userEntity.UserPassword = obj.UserPassword;
                    }
                }

                // Old bindings are deleted and the new list is added, so reordering or removing
                // roles needs no diff; the delete and the inserts commit together at SaveChanges.
                db.UserRole.RemoveRange(userEntity.UserRole);
                foreach (var item in obj.UserRoles)
                {
                    // RoleId is used as given, unlike UpdateUser, which may resolve it from
                    // RoleType.
                    userEntity.UserRole.Add(new UserRole()
                    {
                        OrderNum = item.Order,
                        RoleId = item.RoleId,
                        UserId = item.UserId
                    });
                }

                db.SaveChanges();
                return obj.ID;
            }
        }

        /// <summary>
        /// Adding the bindings to the new entity's collection lets EF insert the user first and
        /// fill each binding's UserId from the generated key in the same SaveChanges.
        /// </summary>
        private int InsertObject(UserIdentity user)
        {
            using (var context = DbContextBuilder.Build())
            {
                var domainEntity = new User()
                {
                    Enabled = !user.Disabled,
                    Email = user.Email,
                    Comment = user.Comment,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    PatrName = user.PatrName,
                    UserName = user.UserName,
                    UserType = user.UserType,
                    DomainUser = user.DomainUser,
                    UserPassword = user.DomainUser ? string.Empty : user.UserPassword
                };
                foreach (var item in user.UserRoles)
                {
                    domainEntity.UserRole.Add(new UserRole()
                    {
                        OrderNum = item.Order,
                        RoleId = item.RoleId
                    });
                }
                context.User.Add(domainEntity);
                context.SaveChanges();
                return domainEntity.ID;
            }
        }

        /// <summary>
        /// UserType.User selects only ordinary users; any other value selects Admin and BlindAdmin
        /// together. Results are sorted by UserName, then LastName, PatrName and FirstName.
        /// </summary>
        private List<UserInfo> GetAllUsers(UserType userType)
        {
            var list = new List<UserInfo>();
            using (var db = DbContextBuilder.Build())
            {
                int[] userTypeInt = userType == UserType.User
                        ? new[] { (int)userType } : new[] { (int)UserType.Admin, (int)UserType.BlindAdmin };
                var dtoList = db.User.Include(u => u.UserRole)
                    .Where(u =>
                        userTypeInt.Contains(u.UserType))
                        .OrderBy(u => u.UserName).ThenBy(u => u.LastName).ThenBy(u => u.PatrName).ThenBy(u => u.FirstName)
                        .ToList();

                DtoToInfoList(dtoList, list);
            }
            return list;
        }

        /// <summary>
        /// Существует ли уже такой пользователь
        /// </summary>
        public bool CheckExist(string userName, int id)
        {
            // Case-insensitive name match that ignores the record with the given ID, so a user can
            // keep its own name. For example, user 5 saving as "ivan" while stored as "IVAN" gives
            // false; an unsaved identity has ID 0, so any row with that name counts.
            using (var context = DbContextBuilder.Build())
            {
                return context.User.Any(u => u.UserName.ToUpper() == userName.ToUpper() && u.ID != id);
            }
        }

        /// <summary>
        /// Appends one UserInfo per entity to the caller's list, in the order given.
        /// </summary>
        private void DtoToInfoList(List<User> dtoList, List<UserInfo> list)
        {
            foreach (var userDto in dtoList)
            {
                var item = new UserInfo();
                item.UserId = userDto.ID;
                item.UserName = userDto.UserName;
                item.Type = (UserType)userDto.UserType;
                // Parts are joined with single spaces and trimmed at both ends. For example,
                // LastName "Petrov" with empty first name and patronymic gives "Petrov  ", which
                // trims to "Petrov".
                item.Fio = (userDto.LastName + " " + userDto.FirstName + " "
                             + userDto.PatrName).Trim();
                item.Comment = userDto.Comment;
                item.Blocked = !userDto.Enabled;
                var sb = new StringBuilder();
                bool first = true;
                // Role names are listed highest OrderNum first and joined by ", " with no trailing
                // separator, for example "A, B".
                foreach (var ur in userDto.UserRole.OrderByDescending(ur => ur.OrderNum))
                {
                    if (!first)
                    {
                        sb.Append(", ");
                    }
                    else
                    {
                        first = false;
                    }
                    sb.Append(ur.Role.Name);
                }
                item.Roles = sb.ToString();
                list.Add(item);
            }
        }

        /// <summary>
        /// Case-insensitive name check with no ID exclusion; false is also returned when the query
        /// throws, so the result cannot tell absence from failure.
        /// </summary>
        public bool IsExist(string userName)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    return context.User.FirstOrDefault(u => u.UserName.ToLower() == userName.ToLower()) != null;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Updates a user in place and replaces its bindings, returning true when SaveChanges wrote
        /// at least one row; exceptions are logged and give false.
        /// </summary>
        public bool UpdateUser(UserIdentity user)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var cUser = context.User.FirstOrDefault(f => f.ID == user.ID);
                    cUser.Comment = user.Comment;
                    cUser.Email = user.Email;
                    cUser.Enabled = user.Enabled;
                    cUser.FirstName = user.FirstName;
                    cUser.LastName = user.LastName;
                    cUser.PatrName = user.PatrName;
                    cUser.UserName = user.UserName;
                    // Only empty or null text keeps the stored password; any other text, including
                    // an asterisk mask, replaces it.
                    if (!string.IsNullOrEmpty(user.UserPassword))
                    {
                        cUser.UserPassword = user.UserPassword;
                    }
                    cUser.UserType = user.UserType;
                    // All current bindings are removed before the new ones are queued, and both
                    // commit in the final SaveChanges.
                    context.UserRole.RemoveRange(cUser.UserRole);
                    var roles = context.Role.ToList();
                    foreach (var item in user.UserRoles)
                    {
                        // Same resolution as SetUser: Id 0 looks up the role by RoleType,
                        // otherwise Id is the role ID, which matches how GetUsers fills Id.
                        var roleId = item.Id == 0 ? roles.FirstOrDefault(f => f.RoleType == (int?) item.RoleType)?.Id : item.Id;
                        context.UserRole.Add(new UserRole()
                        {
                            RoleId = roleId.Value,
                            UserId = cUser.ID,
                            OrderNum = item.Order
                        });
                    }
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Removes settings, bindings and the user in one SaveChanges so no dependent row is left
        /// behind; an unknown ID does nothing.
        /// </summary>
        public void Delete(int userId)
        {
            using (var context = DbContextBuilder.Build())
            {
                var user = context.User.Include(u => u.UserRole).Include(i => i.UserSetting).FirstOrDefault(u => u.ID == userId);
                if (user == null)
                {
                    return;
                }
                context.UserSetting.RemoveRange(user.UserSetting);
                context.UserRole.RemoveRange(user.UserRole);
                context.User.Remove(user);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Like Delete, but removes only the bindings and the user, and reports the outcome: true
        /// when rows were deleted, false after logging any exception.
        /// </summary>
        public bool RemoveUser(int userId)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var u = context.User.Include(us => us.UserRole).FirstOrDefault(f => f.ID == userId);
                    context.UserRole.RemoveRange(u.UserRole);
                    context.User.Remove(u);
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Получить все роли 
        /// </summary>
        public List<UserRoleEdit> GetUserRoles()
        {
            // Each role becomes a UserRoleEdit, ordered by RoleType; any exception yields null
            // rather than a list and is not logged.
            List<UserRoleEdit> allRoles = new List<UserRoleEdit>();

            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    foreach (var item in context.Role.OrderBy(o => o.RoleType))
                    {
                        allRoles.Add(new UserRoleEdit()
                        {
                            Comment = item.Comment,
                            Enabled = item.Enabled,
                            Id = item.Id,
                            RoleName = item.Name,
                            RoleType = (RoleTypes)(item.RoleType.Value)
                        });
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return allRoles;

        }

        /// <summary>
        /// Получить пользователей
        /// </summary>
        public List<UserIdentity> GetUsers(int[] Ids = null)
        {
            // Null or empty Ids mean all users; otherwise only the listed IDs are read.
            if (Ids == null)
            {
                Ids = new int[] { };
            }

            List<UserIdentity> users = new List<UserIdentity>();
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var ce = Ids.Length == 0 ? context.User : context.User.Where(w => Ids.Contains(w.ID));
                    // Both queries are only composed here; the role query is filtered again and
                    // run once per user inside the loop.
                    var ue = Ids.Length != 0 ? context.UserRole.Include(i => i.Role).Where(w => Ids.Contains(w.UserId)) : context.UserRole.Include(i => i.Role);
                    // Read whole before the roles are queried per user: PostgreSQL keeps one open reader per connection.
                    foreach (var item in ce.ToList())
                    {
                        // Unlike Get, the stored password is copied unmasked.
                        var ui = new UserIdentity()
                        {
                            ID = item.ID,
                            Comment = item.Comment,
                            Email = item.Email,
                            Enabled = item.Enabled,
                            FirstName = item.FirstName,
                            LastName = item.LastName,
                            PatrName = item.PatrName,
                            UserName = item.UserName,
                            UserPassword = item.UserPassword,
                            UserType = item.UserType,
                            UserRoles = new List<UserRoleEdit>()
                        };

                        // Id receives the role ID, not the binding ID, and Order comes from
                        // OrderNum.
                        foreach (var ef in ue.Where(w => w.UserId == item.ID).ToList())
                        {
                            ui.UserRoles.Add(new UserRoleEdit()
                            {
                                Comment = ef.Role.Comment,
                                Enabled = ef.Role.Enabled,
                                Id = ef.Role.Id,
                                RoleName = ef.Role.Name,
                                RoleType = (RoleTypes)ef.Role.RoleType,
                                Order = ef.OrderNum.Value

                            });
                        }

                        // Each role name is followed by "; ", so two roles give "A; B; " and no
                        // roles give an empty string.
                        ui.DisplayRoles = ui.UserRoles.Aggregate(string.Empty, (a, uf) => a = a + uf.RoleName + "; ");
                        // Not trimmed: a missing first name leaves a double space between the
                        // other parts.
                        ui.DisplayName = string.Format("{0} {1} {2}", ui.LastName, ui.FirstName, ui.PatrName);

                        users.Add(ui);
                    }
                }
            }

            catch (Exception ex)
            {
                Logger.Error(ex);
                // null signals failure, as distinct from an empty list when no users match.
                return null;
            }


            return users;
        }

        /// <summary>
        /// Смена пароля
        /// </summary>
        public bool ChangePassword(int userId, string newPassword)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var p = context.User.FirstOrDefault(f => f.ID == userId);
                    if (p != null)
                    {
                        p.UserPassword = newPassword;
                    }
                    // An unknown user leaves nothing to save, so SaveChanges returns 0 and the
                    // result is false.
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Builds an unsaved identity with ID 0, so Save will insert it; it is preset with the
        /// implicit base role at Order 1 when such a role exists.
        /// </summary>
        public UserIdentity Create(UserType userType)
        {
            var info = new UserIdentity()
            {
                Disabled = false,
                UserType = (int)userType
            };
            using (var db = DbContextBuilder.Build())
            {
                const int baseRole = (int)RoleType.Implicit;
                var role = db.Role.FirstOrDefault(r => r.Name == "Базовая роль" && r.RoleType == baseRole);
                if (role != null)
                {
                    info.UserRoles.Add(new UserRoleEdit()
                    {
                        Order = 1,
                        RoleComment = role.Comment,
                        RoleId = role.Id,
                        RoleName = role.Name,
                        IsBaseRole = role.RoleType == baseRole && role.Name == "Базовая роль"
                    });
                }
            }
            return info;
        }

        /// <summary>
        /// Lists every user with a display name and the raw stored password, with no ordering
        /// applied.
        /// </summary>
        public List<UserInfo> GetUserInfoList()
        {
            List<UserInfo> userInfos = new List<UserInfo>();
            using (var db = DbContextBuilder.Build())
            {
                foreach (var user in db.User)
                {
                    // A trailing space is added and TrimEnd removes the trailing ones. When all
                    // three name parts are empty the result is "" and UserName is shown instead. A
                    // missing LastName alone leaves a leading space, so null, "Ann", null gives "
                    // Ann" and fio is used.
                    string fio = (user.LastName + " "
                        + user.FirstName + " "
                        + user.PatrName + " ").TrimEnd();
                    userInfos.Add(new UserInfo()
                    {
                        UserId = user.ID,
                        UserName = user.UserName,
                        DisplayAttribute = (string.IsNullOrEmpty(fio) ? user.UserName : fio) ?? string.Empty,
                        Password = user.UserPassword,
                        Type = (UserType)user.UserType,
                    });

                }
            }
            return userInfos;
        }

        /// <summary>
        /// Static single-user form of the same mapping; returns null for an unknown ID and leaves
        /// Type at its default.
        /// </summary>
        public static UserInfo FetchUserInfo(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                var user = db.User.FirstOrDefault(u => u.ID == id);
                if (user == null)
                {
                    return null;
                }
                string fio = (user.LastName + " "
                    + user.FirstName + " "
                    + user.PatrName + " ").TrimEnd();
                return new UserInfo()
                {
                    UserId = user.ID,
                    UserName = user.UserName,
                    DisplayAttribute = (string.IsNullOrEmpty(fio) ? user.UserName : fio) ?? string.Empty,
                    Password = user.UserPassword
                };
            }
        }

        /// <summary>
        /// On only switches the type to Admin and leaves the bindings alone; Off switches the type
        /// to User and makes sure the base role binding exists with OrderNum 1. Any other value
        /// changes nothing and still returns true.
        /// </summary>
        public bool SetAdminPowers(int userId, AdminPowers powers)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    if (powers == AdminPowers.On)
                    {
                        var user = context.User.FirstOrDefault(f => f.ID == userId);
                        user.UserType = (int)UserType.Admin;
                        context.SaveChanges();
                    }
                    else if (powers == AdminPowers.Off)
                    {
                        var user = context.User.Include(i => i.UserRole).FirstOrDefault(f => f.ID == userId);
                        user.UserType = (int)UserType.User;

                        // The name is lowercased on both sides, so the match ignores case.
                        var roleBind = context.Role.FirstOrDefault(f => f.RoleType == (int)RoleType.Implicit && f.Name.ToLower() == "Базовая роль".ToLower());
                        // Adds the binding only when the user lacks it, so repeated Off calls do
                        // not duplicate it.
                        if (!user.UserRole.Any(a => a.RoleId == roleBind.Id))
                        {
                            context.UserRole.Add(new UserRole()
                            {
                                OrderNum = 1,
                                UserId = userId,
                                RoleId = roleBind.Id
                            });
                        }
                        context.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// userRoleId is compared with RoleId, so every binding of that role for the user is
        /// removed; errors are logged and swallowed, leaving the caller no result.
        /// </summary>
        public void RemoveUserRole(int userId, int userRoleId)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var eu = context.UserRole.Where(w => w.UserId == userId && w.RoleId == userRoleId);
                    context.UserRole.RemoveRange(eu);
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Adds one binding as given without looking for an existing one; errors are logged and not
        /// rethrown.
        /// </summary>
        public void AppendUserRole(UserRoleEdit edit)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    context.UserRole.Add(new UserRole()
                    {
                        RoleId = edit.RoleId,
                        UserId = edit.UserId,
                        OrderNum = edit.Order
                    });
                    context.SaveChanges();

                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Disables enabled ordinary users whose latest login record is more than 90 days before
        /// today, skipping the user of the current session.
        /// </summary>
        public static void BlockLazyUser()
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var users = db.User.Where(w => w.UserType == (int)UserType.User && w.Enabled).ToList();
                    var filtUser = users.Select(w => w.UserName).Distinct().ToList();
                    // All login records for these names are fetched in one query, then matched to
                    // each user in memory.
                    var logsAll = db.UserActionLog.Where(w => w.ActionType == (int)UserActionType.Login && filtUser.Contains(w.AppUserName)).ToList();
                    foreach (var user in users.Where(w => w.Enabled))
                    {
                        // The signed-in user is never blocked by this run.
                        if (SecContext.Obj.CurrentUser.UserId == user.ID)
                        {
                            continue;
                        }
                        // A user with no login record gets today as the last login, so the
                        // interval is zero and the user stays enabled.
                        var lastLogon = logsAll.Where(w => w.AppUserName == user.UserName).Max(m => (DateTime?)m.LogDateTime) ?? DateTime.Today;

                        var dayInterval = DateTime.Today - lastLogon;
                        // Days counts whole days only. A last login at 10:00, 91 days before
                        // today, gives 90 days 14 hours, so Days is 90 and the user stays enabled;
                        // a login 92 days back gives 91 and blocks.
                        if (dayInterval.Days > 90)
                        {
                            user.Enabled = false;
                            // Saved per user before the log entry is written, so each block is
                            // stored even if a later user throws.
                            db.SaveChanges();
                            ServiceLocator.Container.Resolve<IUserActionLogger>().Write(UserActionType.BlockUser,
                                string.Format("Пользователь {0} автоматически заблокирован ввиду отсутствия активности в течении {1} дней.",
                                user.UserName, 90));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Static method, so errors go to NLog's class logger obtained from LogManager.
                LogManager.GetCurrentClassLogger().Error(e);
            }
        }
    }
}
