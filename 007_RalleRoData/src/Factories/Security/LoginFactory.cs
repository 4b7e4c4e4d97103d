/*
 * Authenticates a user against the user table and, on success, builds a B2UserPrincipal holding
 * the user's name, id, type and enabled role aliases. Both methods open their own context and look
 * the user up case-insensitively. They reject a missing or disabled account and return an int
 * status code, passing the principal out. Only Login checks a password, and only in password mode.
 */
using System;
using System.Linq;
using QuasaNex.Core.Security;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.User.Enums;
using System.Data.Entity;
using QuasaNex.UserActivity.UserSecurity;

namespace RalleRo.Data.Factories.Security
{
    public class LoginFactory
    {
        /// <summary>
        /// Status codes returned by both methods; callers receive a principal only when 0 is
        /// returned.
        /// </summary>
        private const int LOGIN_SUCCESS = 0;
        private const int LOGIN_DISABLED = 1;
        private const int LOGIN_BADUSERNAME_OR_PASSWORD = 2;

        public int Login(string userName, string password, LoginModeEnum loginMode,
            out B2UserPrincipal userPrincipal)
        {
            userPrincipal = null;

            using (var context = DbContextBuilder.Build())
            {
                // Uppercasing both sides makes the name match case-insensitive; if several rows
                // match, the first one is used.
                var userDto = context.User.FirstOrDefault(
                    u => u.UserName.ToUpper() == userName.ToUpper());
                if (userDto == null)
                {
                    return LOGIN_BADUSERNAME_OR_PASSWORD;
                }

                if (!userDto.Enabled)
                {
                    return LOGIN_DISABLED;
                }

                if (loginMode == LoginModeEnum.Password)
                {
                    // The hash is built from the trimmed user name and the password and must equal
                    // the stored value; other login modes skip this comparison entirely.
                    if (UserSecurityHelper.GetPasswordHash(userName.Trim(), password) != userDto.UserPassword)
                    {
                        return LOGIN_BADUSERNAME_OR_PASSWORD;
                    }
                }

                //определяем роли пользователя
                var userRoles = context.UserRole.Include(ur => ur.Role)
                    .Where(ur => ur.Role.RoleType == 0 && ur.Role.Enabled && ur.UserId == userDto.ID)
                    .OrderBy(ur => ur.OrderNum).ToDictionary(k => k.RoleId, v => v.Role.Alias);

                // Reached only after every check passes, so userPrincipal stays null for each
                // failure code.
                userPrincipal = new B2UserPrincipal
                {
                    UserName = userDto.UserName,
                    UserId = userDto.ID,
                    UserType = (UserType)userDto.UserType,
                    UserRolesExt = userRoles
                };
            }

            return LOGIN_SUCCESS;
        }

        /// <summary>
        /// Signs in the account named admin without any password check, still failing if that
        /// account is missing or disabled.
        /// </summary>
        public int LoginAsDefaultAdmin( out B2UserPrincipal userPrincipal)
        {

            userPrincipal = null;
            const string adminUserName = "admin";
            using (var context = DbContextBuilder.Build())
            {
                var userDto = context.User.FirstOrDefault(u => u.UserName.ToUpper() == adminUserName.ToUpper());
                if (userDto == null)
                {
                    return LOGIN_BADUSERNAME_OR_PASSWORD;
                }

                if (!userDto.Enabled)
                {
                    return LOGIN_DISABLED;
                }


                // Only enabled roles of type 0 count, keyed by role id in OrderNum order; a
                // duplicate role id for the user makes ToDictionary throw.
                var userRoles = context.UserRole.Include(ur => ur.Role)
                    .Where(ur => ur.Role.RoleType == 0 && ur.Role.Enabled && ur.UserId == userDto.ID)
                    .OrderBy(ur => ur.OrderNum).ToDictionary(ur => ur.RoleId, urv => urv.Role.Alias);

                userPrincipal = new B2UserPrincipal
                {
                    UserName = userDto.UserName,
                    UserId = userDto.ID,
                    UserType = (UserType)userDto.UserType,
                    UserRolesExt = userRoles
                };
            }

            return LOGIN_SUCCESS;
        }

    }
}
