/*
 * Encrypts text with Windows DPAPI bound to the local machine, reverses it with a plain-text
 * fallback, and formats single bytes as hex.
 */
using System.Text;
using System.Security.Cryptography;


namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
        public static class Cryptograph
        {
            const int KeySize = 32;
            const int NonceSize = 12;
            const int TagSize = 16;
            private const DataProtectionScope cDataProtectionScope = DataProtectionScope.LocalMachine;

            public static string Byte2String(byte b)
            {
                // Uppercase hex with no padding: 10 gives "A" and 255 gives "FF".
                string sRes = string.Format("{0:X}", b);
                return sRes;
            }

            public static byte[] Encript(string S)
            {
                return ProtectedData.Protect(Encoding.UTF8.GetBytes(S), null, cDataProtectionScope);
            }

            public static string Decript(byte[] encrypted)
            {
                byte[] decrypted;
                try
                {
                    decrypted = ProtectedData.Unprotect(encrypted, null, cDataProtectionScope);
                }
                catch (CryptographicException)
                {
                    // Bytes that DPAPI cannot unprotect are treated as plain UTF-8 already, so
                    // unencrypted input comes back as text instead of throwing.
                    decrypted = encrypted;
                }
                return Encoding.UTF8.GetString(decrypted);
            }
        }
}
