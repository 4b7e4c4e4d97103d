/*
 * Declares an internal class with only an empty parameterless constructor and no other members.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace QuasaNex.Core.Crypto.Sign
{
    class GostCadesASigner
    {
        public GostCadesASigner()
        {
        }
    }
}
