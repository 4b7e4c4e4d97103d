using System.Data.SqlClient;
using RalleRo.Data.Factories.General;
using QuasaNex.Core.Infrastructure.Exceptions;
using QuasaNex.Core.Infrastructure.LogEDO;
using QuasaNex.Domain.Items.DocFlow;
using SQL = QuasaNex.Core.Sql.SQL;

namespace RalleRo.Data.Factories.FactArchive
{
    /// <summary>
    /// Holds no members or state; only a parameterless constructor is defined.
    /// </summary>
    public class PreparingDocForAnnihil
    {
        public PreparingDocForAnnihil()
        {
        }

    }
}
