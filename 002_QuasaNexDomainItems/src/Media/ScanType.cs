/*
 * The kind of a scanned media item; NoType is 0, the default.
 */
namespace QuasaNex.Domain.Items.Media
{
    public enum ScanType
    {
        NoType = 0,
        Contract = 1,
        Act = 2,
        Deal = 3
    }
}
