/*
 * Returns the status rows of one KIAS document by matching KiasDocument.DocId to the id and
 * joining on Id, then materializing them before the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Items.KIAS;

namespace RalleRo.Data.Factories.KIAS
{
    public class FactoryKiasDocStatuses
    {
        public static IEnumerable<KiasDocStatus> getDocStatuses(Guid id)
        {
            IEnumerable<KiasDocStatus> statuses = null;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                statuses = db.DocFlow.OfType<KiasDocument>().Where(d => id == d.DocId).Join(db.KiasDocStatuses, d => d.Id, s => s.DocId, (d, s) => s).ToList();
            }
            return statuses;
        }

    }
}
