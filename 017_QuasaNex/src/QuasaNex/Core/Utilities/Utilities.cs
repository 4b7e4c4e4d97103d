/*
 * Validates a taxpayer number (INN) by its check digits. A 10-digit value checks its last digit
 * with nine weights. A 12-digit value checks digits 11 and 12 with ten and eleven weights. Any
 * other length, and null, empty or non-digit input, gives false.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuasaNex.Core.Utilities
{
    public class Utilities
    {
        public static bool CheckInn(string inn)
        {
            bool res = false;

            List<int> a1 = new List<int>() { 2, 4, 10, 3, 5, 9, 4, 6, 8 };
            List<int> a2 = new List<int>() { 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };
            List<int> a3 = new List<int>() { 3, 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };

            if (string.IsNullOrEmpty(inn) || inn.Any(a => !char.IsDigit(a))) { return false; }

            if (inn.Length == 10)
            {
                double sum = 0;

                for (int i = 0; i < a1.Count; i++) { sum += a1[i] * int.Parse((inn[i].ToString())); }

                // Check digit = weighted sum mod 11, then mod 10. Example: for 123456789 the sum
                // is 279, 279 % 11 = 4, so 1234567894 passes.
                var n10 = (sum % 11) % 10;

                res = n10.ToString() == inn[9].ToString();
            }
            else if (inn.Length == 12)
            {
                double sum = 0;

                for (int i = 0; i < a2.Count; i++) { sum += a2[i] * int.Parse((inn[i].ToString())); }

                var n11 = (sum % 11) % 10;

                sum = 0;

                for (int i = 0; i < a3.Count; i++) { sum += a3[i] * int.Parse((inn[i].ToString())); }

                var n12 = (sum % 11) % 10;

                res = n11.ToString() == inn[10].ToString() && n12.ToString() == inn[11].ToString();
            }

            return res;
        }
    }
}
