// The file-name mask match (* any run of characters, ? one character) that the
// exclusion lists of the Diadoc downloads and the file upload call.
using System.Text.RegularExpressions;

namespace QuasaNex.Core
{
    public static class PatternMatcher
    {
        /// <summary>Совпадает ли имя целиком с маской</summary>
        public static bool StrictMatchPattern(string expression, string name) =>
            expression != null && name != null &&
            Regex.IsMatch(name, "^" + Regex.Escape(expression).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.Singleline);
    }
}
