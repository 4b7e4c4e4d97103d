/*
 * Checks whether a transaction code is one of a fixed set of main-document codes.
 */
using System.Linq;

namespace RENBERIO.QuasaNex.Taxcom
{
    public static class Constants
    {
        public static readonly string[] taxComTransactionCodesMainDoc = { "MainDocument", "Invoice" };

        public static bool isMainDocument(string transactCode)
        {
            // Matching is exact and case-sensitive, so null or differently cased codes return
            // false.
            return taxComTransactionCodesMainDoc.Contains(transactCode);
        }
    }
}
