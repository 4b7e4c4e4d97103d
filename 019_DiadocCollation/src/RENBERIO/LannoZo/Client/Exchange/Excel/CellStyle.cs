/*
 * Value type grouping the per-cell style settings.
 */
namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public struct cellStyle
    {
        public string colCode;
        public uint idx;
        public cellDataType type;
        public cellAlignment alignment;
        public string mask;
        public bool wordwrap;

        /// <summary>
        /// Compares only type, alignment and wordwrap; colCode, idx and mask are ignored.
        /// </summary>
        public bool isEq(cellStyle cs)
        {
            return (this.type == cs.type) && (this.alignment == cs.alignment) && this.wordwrap == cs.wordwrap;
        }
    }
}
