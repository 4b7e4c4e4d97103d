/*
 * Holds a cell fill colour as a string and compares fills by that colour only.
 */
namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public class cellFill
    {
        public string color;

        public override bool Equals(object obj)
        {
            cellFill groupArgs = obj as cellFill;

            return (groupArgs != null) &&
                   (groupArgs.color.Equals(this.color));
        }
    }
}
