/*
 * Reads the SBIS document type table into SbisDocType objects. The query, the copy and the error
 * handling all sit in one method.
 */
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.DocumentTypes
{
    public class SbisDbDocTypeFactory : General.DbFactory
    {
        public List<SbisDocType> GetDocTypes()
        {
            List<SbisDocType> rezult = new List<SbisDocType>();
            try
            {
                using (SafeKeepEntities db = DbContextBuilder.Build())
                {
                    // Only the four needed columns are selected. The rows are materialised first
                    // and then copied into the result.
                    db.DocTypesSbis.Select(s => new { s.Id, s.Alias, s.TypeName, s.OrderNum })
                        .ToList()
                        .ForEach(fe =>
                        {
                            rezult.Add(new SbisDocType()
                            {
                                Id = fe.Id,
                                Alias = fe.Alias,
                                TypeName = fe.TypeName,
                                OrderNum = fe.OrderNum
                            });
                        });
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown. The caller then receives an empty list, because
                // copying starts only after the query has completed.
                NLog.LogManager.GetCurrentClassLogger().Error(ex);
            }

            return rezult;
        }
    }
}
