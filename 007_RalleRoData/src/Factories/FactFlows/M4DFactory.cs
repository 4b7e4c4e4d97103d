/*
 * Stores machine-readable power-of-attorney records and links them to document flows, then reads
 * those links back. AddM4D saves the attorney row only when ExistsM4D finds none, then adds a
 * DocFlowMRPoA link for the docflow unless that exact pair already exists. GetDocFlowM4Ds loads
 * the links with their attorney rows and maps them back into DocFlowM4D objects. Each method
 * builds and disposes its own context.
 */
using NLog;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.M4D;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace RalleRo.Data.Factories.FactFlows
{
    /// <summary>
    /// Работа с ЭМЧД
    /// </summary>
    public class M4DFactory : DbFactory
    {
        public long AddM4D(DocFlowM4D docFlowM4D)
        {
            using (var context = DbContextBuilder.Build())
            {
                try
                {
                    try
                    {
                        // ExistsM4D opens a second, separate context, so the check cannot see the
                        // entity added just below until it is saved.
                        if (!ExistsM4D(docFlowM4D.m4D.MRPoAId))
                        {
                            context.MRPowerOfAttorney.Add(new MRPowerOfAttorney
                            {
                                MRPoAId = docFlowM4D.m4D.MRPoAId,
                                InnPrincipal = docFlowM4D.m4D.InnPrincipal,
                                InnConfidant = docFlowM4D.m4D.InnConfidant,
                                BeginDate = docFlowM4D.m4D.BeginDate,
                                EndDate = docFlowM4D.m4D.EndDate,
                                StorageSystem = docFlowM4D.m4D.StorageSystem
                            });

                        }
                        // A failure here is only logged by the inner catch, and the method goes on
                        // to try to create the link anyway.
                        context.SaveChanges();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }

                    var ent = new DocFlowMRPoA
                    {
                        DocflowId = docFlowM4D.DocflowId,
                        MRPoAGuid = docFlowM4D.m4D.MRPoAId
                    };

                    // Checking the DocflowId and MRPoAGuid pair keeps repeated calls with the same
                    // input from adding duplicate link rows.
                    if (!context.DocFlowMRPoA.Any(a => a.DocflowId == ent.DocflowId && a.MRPoAGuid == ent.MRPoAGuid))
                    {
                        context.DocFlowMRPoA.Add(ent);
                    }
                    context.SaveChanges();

                    // When the link already existed, ent was never added, so its Id is still the
                    // entity's default rather than the stored row's key.
                    return ent.Id;
                }
                catch (DbEntityValidationException e)
                {
                    Logger.Error(EntityValidationErrorsHandler(e));
                    // A result of 0 means the save failed; the validation details are logged
                    // through EntityValidationErrorsHandler.
                    return 0;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Проверка ЭМЧД
        /// </summary>
        /// <param name="guidM4D"></param>
        /// <returns></returns>
        public bool ExistsM4D(Guid guidM4D)
        {
            using (var context = DbContextBuilder.Build())
            {
                return context.MRPowerOfAttorney.Any(a => a.MRPoAId == guidM4D);
            }
        }

        /// <summary>
        /// Получение ЭМЧД по id документооборота
        /// </summary>
        /// <param name="docflowId"></param>
        /// <returns></returns>
        public List<DocFlowM4D> GetDocFlowM4Ds(long docflowId)
        {
            var result = new List<DocFlowM4D>();
            using (var context = DbContextBuilder.Build())
            {
                // Include loads each attorney in the same query, so item.MRPowerOfAttorney is
                // filled in when the loop enumerates inside the using block.
                var docflowEm4ds = context.DocFlowMRPoA.Include(i => i.MRPowerOfAttorney)
                    .Where(w => w.DocflowId == docflowId);
                foreach (var item in docflowEm4ds)
                {
                    result.Add(new DocFlowM4D
                    {
                        Id = item.Id,
                        DocflowId = item.DocflowId,
                        m4D = new M4DClass
                        {
                            MRPoAId = item.MRPowerOfAttorney.MRPoAId,
                            InnPrincipal = item.MRPowerOfAttorney.InnPrincipal,
                            InnConfidant = item.MRPowerOfAttorney.InnConfidant,
                            BeginDate = item.MRPowerOfAttorney.BeginDate,
                            EndDate = item.MRPowerOfAttorney.EndDate,
                            StorageSystem = item.MRPowerOfAttorney.StorageSystem
                        }
                    });
                }
                // Returns an empty list when the docflow has no linked attorneys.
                return result;
            }
        }

    }
}
