/*
 * Declares an empty class holding only a parameterless constructor, with no state or behaviour.
 */
using System.Data.SqlClient;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.DocFlow;

namespace RalleRo.Data.Factories.FactArchive
{
    public class PreparingDocForAnnihil
    {
        public PreparingDocForAnnihil()
        {
        }

    }
}
