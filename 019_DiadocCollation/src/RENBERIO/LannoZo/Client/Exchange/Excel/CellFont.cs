/*
 * Describes a cell font by size, colour and boldness, with value equality over all three.
 */
namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public class cellFont
    {
        public int size;
        public string color;
        public bool bold;

        /// <summary>
        /// Null or a non-cellFont argument yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            cellFont groupArgs = obj as cellFont;

            return (groupArgs != null) &&
                   (groupArgs.size == this.size) &&
                   (groupArgs.color.Equals(this.color)) &&
                   (groupArgs.bold == this.bold);
        }
    }
}
