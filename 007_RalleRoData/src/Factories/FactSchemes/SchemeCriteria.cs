/*
 * Filter for FetchShortSchemeData, where zero marks an id as not given.
 */
namespace RalleRo.Data.Factories.FactSchemes
{
    public class SchemeCriteria
    {
        public int MasterId { get; set; }
        public int SchemeId { get; set; }
    }
}
