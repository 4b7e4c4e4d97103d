/*
 * Reasons for a document band refresh; None, the first value, is 0.
 */
namespace QuasaNex.Domain.Items.DocumentBand
{
    public enum RefreshReason
    {
        None,
        Insert,
        Delete,
        SignTime,
        Refresh,
        Saved,
        ChangeProperties
    }
}
