/*
 * Holds one link between a general id and a typed item, with its name and flow.
 */
namespace RalleRo.Data.Factories.DocumentTypes
{
    public class GenTypesLynx
    {
        public int GeneralId { get; set; }
        public int TypeId { get; set; }
        public string TypeName { get; set; }
        public QuasaNex.Domain.Items.DocFlow.FlowType Flow { get; set; }
    }
}
