namespace RENBERIO.QuasaNex.Taxcom.Engine.Helpers
{
    /// <summary>
    /// Subjects the exchange refers to without a lookup: Other is the organization a card does not
    /// name, stored as 0, the id the data part reads for "no organization".
    /// </summary>
    public enum KnownSubjects : long
    {
        Other = 0
    }
}
