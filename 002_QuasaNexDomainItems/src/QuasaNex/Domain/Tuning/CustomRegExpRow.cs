namespace QuasaNex.Domain.Tuning
{
    /// <summary>
    /// A user's (or the default) regular expression used to pick values out of document text.
    /// </summary>
    public class CustomRegExpRow
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string RegExp { get; set; }
        public TargetCase Target { get; set; }
        public int? UserId { get; set; }
        public bool IsDefault { get; set; }
        public string AdditionalTerms { get; set; }
    }
}
