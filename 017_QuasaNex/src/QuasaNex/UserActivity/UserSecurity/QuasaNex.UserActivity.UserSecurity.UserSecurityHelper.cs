/*
 * Builds a password hash by appending the lowercased salt to the password, then applying UTF-8,
 * SHA-256 and Base64. A null salt throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuasaNex.UserActivity.UserSecurity
{
    public class UserSecurityHelper
    {
        public static string GetPasswordHash(string salt, string password)
        {
            SHA256Managed crypt = new SHA256Managed();
            return Convert.ToBase64String(crypt.ComputeHash(Encoding.UTF8.GetBytes(password + salt.ToLower())));
        }
    }
}
