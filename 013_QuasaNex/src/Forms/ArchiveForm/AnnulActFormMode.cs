/*
 * Defines three named values, New, Kept and Annulated, numbered 0 to 2.
 */
namespace QuasaNex.Forms.ArchiveForm
{
    public enum AnnulActFormMode
    {
        New,
        Kept,
        Annulated
    }
}
