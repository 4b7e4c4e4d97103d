/*
 * Settings for an Excel import: file path, start cell, header rows skipped.
 */
namespace QuasaNex.Forms.NomenclatureForms.Excel
{
    public class ExcelImportOpts
    {
        public string StartCell { get; set; }

        public int HeaderRowsToSkip { get; set; }

        public string FilePath { get; set; }
    }
}
