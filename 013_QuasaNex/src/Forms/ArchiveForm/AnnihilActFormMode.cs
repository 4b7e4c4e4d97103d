/*
 * Modes of the archive annihilation act form: New, Kept or Annulated.
 */
namespace QuasaNex.Forms.ArchiveForm
{
    public enum AnnihilActFormMode
    {
        New = 0,
        Kept = 1,
        Annulated = 2
    }
}
