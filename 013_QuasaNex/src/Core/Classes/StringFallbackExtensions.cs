namespace QuasaNex.Core.Classes
{
    public static class StringFallbackExtensions
    {
        /// <summary>The string itself, or the fallback when it is null or empty.</summary>
        public static string OrIfEmpty(this string value, string fallback) => string.IsNullOrEmpty(value) ? fallback : value;
    }
}
