/*
 * Extension helpers that choose a Russian plural form for a count and build short uppercase
 * abbreviations from names.
 */
using System;
using System.Linq;

namespace QuasaNex.Core.Classes
{
    /// <summary>
    /// Расширения класса String
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Метод добавления к переданному слову окончание в зависимости от чилсового значения
        /// </summary>
        /// <param name="number"></param>
        /// <param name="formfor"></param>
        /// <returns></returns>

        public static string Pluralize(this int number, string[] formfor)
        {
            // Picks formfor[0] for counts ending in 1, formfor[1] for counts ending in 2 to 4, and
            // formfor[2] otherwise and for endings 11 to 14. So 21 gives 0, 23 gives 1, and 112
            // and 5 give 2. A missing element gives null, and int.MinValue makes Math.Abs throw.
            number = Math.Abs(number);
            int n0 = number % 10;
            int n00 = number % 100;
            if (n00 >= 11 && n00 <= 14) return formfor.ElementAtOrDefault(2);
            if (n0 == 1) return formfor.ElementAtOrDefault(0);
            if (n0 >= 2 && n0 <= 4) return formfor.ElementAtOrDefault(1);
            return formfor.ElementAtOrDefault(2);
        }

        private const string Consonants = "БВГДЖЗЙКЛМНПРСТФХЦЧШЩBCDFGHJKLMNPQRSTVWXYZ";
        private static readonly char[] Separators = { ' ', '-', '(', ')' };

        public static string ToAbbreviation(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }

            // Several words give their uppercased first letters: "red-green (blue)" gives "RGB".
            var words = input.Split(Separators, StringSplitOptions.RemoveEmptyEntries);

            if (words.Length > 1)
            {
                return string.Join(string.Empty, words.Select(w => char.ToUpper(w.First())));
            }

            var word = input.Trim().ToUpper();
            // One word gives up to its first three consonants from the fixed set, Y included, so
            // "Order" gives "RDR". With no consonants it gives its first three characters, so
            // "aeiou" gives "AEI".
            var consonants = string.Join(string.Empty, word.Where(c => Consonants.Contains(c)).Take(3));

            if (consonants.Length > 0)
            {
                return consonants;
            }

            return string.Join(string.Empty, word.Take(3));
        }
    }
}
