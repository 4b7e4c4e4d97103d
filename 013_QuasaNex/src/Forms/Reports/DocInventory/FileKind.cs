/*
 * Kinds of file and signature entries for the document inventory report, numbered 0 to 9.
 */
namespace QuasaNex.Forms.Reports.DocInventory
{
    public enum FileKind
    {
        FirstFile = 0,
        SecondFile = 1,
        OtherFile = 2,
        FirstSign = 3,
        SecondSign = 4,
        SecondFileFirstSign = 5,
        SecondFileSecondSign = 6,
        OtherSign = 7,
        RichFirstSign = 8,
        RichSecondSign = 9
    }
}
