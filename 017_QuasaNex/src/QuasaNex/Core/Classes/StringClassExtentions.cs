using System;
using System.Linq;

namespace QuasaNex.Core.Classes
{
    /// <summary>
    /// Класс расширений для работы со строками
    /// </summary>
    public static class StringClassExtentions
    {
        /// <summary>
        /// Метод добавления к переданному слову окончание в зависимости от значения второго параметра для указанного прилагательного
        /// </summary>
        /// <param name="income">прилагательное в именительном падеже</param>
        /// <param name="digit">число, определяющее к какому окончанию приводить переданное прилагательное</param>
        /// <returns></returns>
        public static string DigitGenitive(this string income, int digit)
        {
            int[] teens = new int[] { 11, 12, 13, 14, 15, 16, 17, 18, 19 };
            int[] naA = new int[] { 2, 3, 4 };

            string retn = income;
            // Examples: 1 adds "у", 3 adds "и", 5 returns the word unchanged, and 12 returns it
            // unchanged because 11 to 19 are excluded.
            int dig = digit % 10;

            if (dig == 1)
            {
                if (!teens.Contains(digit))
                    retn = retn + "у";
            }
            else if (naA.Contains(dig))
            {
                // The teens are excluded from the "и" ending as well.
                if (!teens.Contains(digit))
                    retn = retn + "и";
            }
            return retn;
        }
    }
}
