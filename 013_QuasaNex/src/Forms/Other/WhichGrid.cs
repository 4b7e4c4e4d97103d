/*
 * Tells which grid is meant: MainForm or FindFiles.
 */
namespace QuasaNex.Forms.Other
{
    public enum WhichGrid
    {
        MainForm = 0,
        FindFiles = 1
    }
}
