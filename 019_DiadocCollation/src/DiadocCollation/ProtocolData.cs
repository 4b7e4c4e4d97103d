/*
 * Declares a class with no fields or behaviour beyond an empty constructor.
 */
namespace DiadocCollation
{
    public class ProtocolData
    {
        public ProtocolData()
        {

        }
    }
}
