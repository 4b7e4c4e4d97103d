/*
 * Carries the rows, column captions and column widths that XlBookWriter turns into a sheet, plus
 * two display flags.
 */
using System.Collections.Generic;
using RalleRo;
namespace DiadocCollation
{
    public class XlTaskBookCollation
    {
        public bool ShowSum { get; set; }
        public bool ShowKpp { get; set; }
        public IList<BookExcelArxiveProps> DataRows { get; set; }
        public IList<uint> colWidths { get; set; }
        public IList<string> colCaptions { get; set; }
    }
}
