/*
 * Records which of the four cell edges have a border and compares borders by value.
 */
namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public class cellBorder
    {
        public bool left;
        public bool right;
        public bool top;
        public bool bottom;

        /// <summary>
        /// Null or a non-cellBorder argument yields false; otherwise all four flags must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            cellBorder groupArgs = obj as cellBorder;

            return (groupArgs != null) &&
                   (groupArgs.left == this.left) &&
                   (groupArgs.right == this.right) &&
                   (groupArgs.top == this.top) &&
                   (groupArgs.bottom == this.bottom);
        }
    }
}
