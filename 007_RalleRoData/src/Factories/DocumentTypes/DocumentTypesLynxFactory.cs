/*
 * Maintains the DocTypesLynx table, which links general document type ids to Diadoc or Sbis type
 * ids. TypeStorage holds the FlowType as a byte. FetchDocumentTypesLynxes builds a checklist for
 * one general type. UpdateLynx writes that checklist back: it deletes the listed rows and re-adds
 * the checked ones. UpdateAllLynx replaces the whole table. AutomaticLynx links Diadoc types whose
 * Title equals a general type's Name.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.DocFlow;

namespace RalleRo.Data.Factories.DocumentTypes
{
    public class DocumentTypesLynxFactory : DbFactory
    {
        /// <summary> Выдача опорного перечня типов документов </summary>
        /// <param name="generalId">Id типа документа в опорном перечне</param>
        /// <param name="flowType">Тип документопотока</param>
        public List<DocumentTypesLynx> FetchDocumentTypesLynxes(int generalId, FlowType flowType)
        {
            var rezult = new List<DocumentTypesLynx>();

            using (var db = DbContextBuilder.Build())
            {
                // All links of this flow are loaded, not just those of generalId, so the candidate
                // search below can exclude types linked anywhere.
                var lynx = db.DocTypesLynx.Where(ditype => ditype.TypeStorage == (byte)flowType)
                    .Select(ditype => new DocumentTypesLynx
                    {
                        Id = ditype.Id,
                        AnotherId = ditype.AnotherId,
                        GeneralId = ditype.GeneralId,
                        Checked = true,
                        TypeStorage = flowType
                    }).ToList();

                var types = new List<Anonim>();
                
                // For any other flow type, types stays empty. The result then holds only existing
                // links, each with a null AnotherName.
                if (flowType == FlowType.DiadocFlow)
                {
                    types = db.DocTypesDiadoc.OrderBy(dtd => dtd.Name).Select(dtd => new Anonim { Id = dtd.Id, Name = dtd.Title })
                        .ToList();
                }
                if (flowType == FlowType.SbisFlow)
                {
                    types = db.DocTypesSbis.OrderBy(dtd => dtd.TypeName)
                        .Select(dtd => new Anonim { Id = dtd.Id, Name = dtd.TypeName })
                        .ToList();
                }

                // AnotherName stays null when the linked type row no longer exists.
                lynx.ForEach(fe => { fe.AnotherName = types.FirstOrDefault(f => f.Id == fe.AnotherId)?.Name; });

                rezult.AddRange(lynx.Where(w=>w.GeneralId == generalId));

                // Unchecked candidates are only foreign types linked to no general type of this
                // flow. For example, if Diadoc type 5 is linked to general type 2, a fetch for
                // general type 1 omits type 5 entirely.
                foreach (var qu in types.Where(w=>!lynx.Any(a=>a.AnotherId == w.Id)))
                {
                    rezult.Add(new DocumentTypesLynx { AnotherId = qu.Id, GeneralId = generalId, Checked = false, TypeStorage = flowType, AnotherName = qu.Name});
                }
                
            }
            
            return rezult;
        }

        /// <summary>
        /// Id/name pair filled from either the Diadoc or the Sbis table.
        /// </summary>
        private class Anonim
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary> Выдача опорных перечней типов документов </summary>
        public List<DocumentTypesLynx> GetDocumentTypesLynxes()
        {
            var res = new List<DocumentTypesLynx>();

            using (var db = DbContextBuilder.Build())
            {
                // The whole table is loaded. Checked and AnotherName are left at their defaults.
                db.DocTypesLynx.ToList().ForEach(fe =>
                {
                    res.Add(new DocumentTypesLynx
                    {
                        Id = fe.Id,
                        GeneralId = fe.GeneralId,
                        AnotherId = fe.AnotherId,
                        TypeStorage = (FlowType)fe.TypeStorage
                    });
                });
            }

            return res;
        }

        /// <summary> Обновление соответствия типов документов </summary>
        public bool UpdateLynx(List<DocumentTypesLynx> list)
        {
            using (var db = DbContextBuilder.Build())
            {
                // Unchecked candidates carry Id 0, so only real rows match here. Every listed row
                // is deleted, checked or not, and the checked ones are re-inserted as new rows
                // with new Ids.
                int[] ids = list.Select(s => s.Id).ToArray();

                var l = db.DocTypesLynx.Where(lynx => ids.Contains(lynx.Id)).ToList();

                db.DocTypesLynx.RemoveRange(l);

                foreach (var qu in list.Where(w=>w.Checked))
                {
                    db.DocTypesLynx.Add(new DocTypesLynx()
                    {
                        GeneralId = qu.GeneralId,
                        AnotherId = qu.AnotherId,
                        TypeStorage = (byte)qu.TypeStorage
                    });
                }

                // Deletions count toward the save result, so this is false only when nothing was
                // deleted or added, such as for an empty list.
                return db.SaveChanges() > 0;
            }
        }

        /// <summary> Обновление таблицы соответствий типов документов </summary>
        public bool UpdateAllLynx(List<DocumentTypesLynx> list)
        {
            using (var db = DbContextBuilder.Build())
            {
                // Every existing row is removed. All items in the list are then inserted
                // regardless of Checked.
                var items = db.DocTypesLynx.Select(s => s);

                db.DocTypesLynx.RemoveRange(items);

                foreach (var item in list)
                {
                    db.DocTypesLynx.Add(new DocTypesLynx()
                    {
                        GeneralId = item.GeneralId,
                        AnotherId = item.AnotherId,
                        TypeStorage = (byte)item.TypeStorage
                    });
                }

                return db.SaveChanges() > 0;
            }
        }

        /// <summary> Автоматическое проставление соответствия типов документов </summary>
        public (bool status, int qu) AutomaticLynx()
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var dt1 = db.DocTypesGeneral.ToList();
                    var dt2 = db.DocTypesDiadoc.ToList();

                    foreach (var item in dt1)
                    {
                        // Matching is exact equality between the Diadoc Title and the general
                        // Name.
                        foreach (var qu in dt2.Where(w => w.Title == item.Name))
                        {
                            // The check queries stored rows, so a Diadoc type already linked to
                            // any general type is left alone.
                            if (!db.DocTypesLynx.Any(a => a.AnotherId == qu.Id && a.TypeStorage == (byte)FlowType.DiadocFlow))
                            {
                                db.DocTypesLynx.Add(new DocTypesLynx()
                                {
                                    GeneralId = item.Id,
                                    AnotherId = qu.Id,
                                    TypeStorage = (byte)FlowType.DiadocFlow
                                });
                            }
                        }
                    }

                    // The count of saved rows is returned, which is zero if no match was new. An
                    // exception yields (false, 0).
                    var sqlRes = db.SaveChanges();

                    if (sqlRes > 0)
                    {
                        return (true, sqlRes);
                    }

                    return (true, 0);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
                return (false, 0);
            }
        }
    }
}
