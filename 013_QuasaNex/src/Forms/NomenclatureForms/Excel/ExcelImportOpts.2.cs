/*
 * Holds the file path, starting cell and header-row count for an Excel import.
 */
using System.Windows.Forms;

namespace QuasaNex.Forms.NomenclatureForms.Excel
{
    public class ExcelImportOpts
    {
        public string StartCell { get; set; }
        public int HeaderRowsToSkip { get; set; }

        public string FilePath { get; set; }
    }
}
