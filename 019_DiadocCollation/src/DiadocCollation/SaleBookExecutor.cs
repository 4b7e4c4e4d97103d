/*
 * Adds no members to ExcelExecutor; its constructor passes the BookCollationArgs straight to the
 * base class.
 */
using System.Windows.Forms;

namespace DiadocCollation
{
    public sealed class SaleBookExecutor : ExcelExecutor
    {
        //===========================================================
        public SaleBookExecutor(BookCollationArgs args) : base(args)
        {
            
        }
    }
}
