/*
 * Keeps the general document type catalogue in DocTypesGeneral and maps it to the document types
 * of external flow systems held in DocTypesLynx, DocTypesDiadoc and DocTypesSbis. Each public
 * method builds its own context with DbContextBuilder.Build and disposes it before returning, so
 * no state is kept between calls. Single rows are created, edited and deleted directly, while
 * UpdateChildsPeriod walks the ParentId tree through GetHierarchyType to push a storage period
 * down to all descendants. Reads return GeneralDocType or GenTypesLynx objects instead of
 * entities, and deletion stops while parents, handbooks, stored scans or external mappings still
 * point at the type.
 */
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.DocumentTypes
{
    public class GeneralDocumentTypeFactory : Factories.General.DbFactory
    {
        /// <summary>
        /// Returns the database-generated Id of the new row, not its TypeCode; newTypeId holds the
        /// old maximum, and the new code is that value plus one.
        /// </summary>
        public int SetDocumentType(GeneralDocType docType)
        {
            int newTypeId;
            int newAliasId;
            using (var db = DbContextBuilder.Build())
            {
                // The next code is the current maximum plus one. For example, a maximum of 41
                // gives TypeCode 42 and Alias "42"; an empty table gives TypeCode 1.
                newTypeId = db.DocTypesGeneral.Max(m => (int?)m.TypeCode) ?? 0;
                var generalType = new DocTypesGeneral
                {
                    Alias = (newTypeId + 1).ToString(),
                    Description = docType.Description,
                    Name = docType.Name,
                    OuterHandbook = docType.OuterHandbook,
                    ParentId = docType.ParentId,
                    ViewOrder = docType.ViewOrder,
                    TypeCode = newTypeId + 1,
                    FullName = docType.FullName,
                    StoragePeriod = docType.StoragePeriod
                };
                db.DocTypesGeneral.Add(generalType);
                db.SaveChanges();
                // Id is filled in from the database during SaveChanges, so it can only be read
                // after that call.
                newAliasId = generalType.Id;
            }

            return newAliasId;
        }

        /// <summary>
        /// Copies the editable fields onto the row with the same Id; TypeCode is not touched, so
        /// the code given at creation stays. Returns true only when SaveChanges writes at least one
        /// row, so saving identical values gives false.
        /// </summary>
        public bool UpdateDocumentType(GeneralDocType docType)
        {
            using (var db = DbContextBuilder.Build())
            {
                var generalType = db.DocTypesGeneral.FirstOrDefault(f => f.Id == docType.Id);

                generalType.Alias = docType.Alias;
                generalType.Description = docType.Description;
                generalType.Name = docType.Name;
                generalType.OuterHandbook = docType.OuterHandbook;
                generalType.ParentId = docType.ParentId;
                generalType.ViewOrder = docType.ViewOrder;
                generalType.FullName = docType.FullName;
                generalType.StoragePeriod = docType.StoragePeriod;

                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Returns true when the row is deleted; otherwise false with a message for the user in
        /// errorText. Checks run in order and the first that fails decides: row missing, referenced
        /// as a parent or holding an OuterHandbook, used by stored scans, mapped to external types.
        /// </summary>
        public bool RemoveDocumentType(int id, out string errorText)
        {
            errorText = string.Empty;
            using (var db = DbContextBuilder.Build())
            {
                try
                {
                    var generalType = db.DocTypesGeneral.FirstOrDefault(f => f.Id == id);
                    if (generalType == null)
                    {
                        errorText = $"Не найдена запись с id {id}.";
                        return false;
                    }

                    // One query covers two cases: another type names this one as its parent, or
                    // this row itself has a non-empty OuterHandbook. A childless type with
                    // OuterHandbook set is therefore refused too.
                    var docref = db.DocTypesGeneral.Any(a => a.ParentId == id || (a.Id == id && !string.IsNullOrEmpty(a.OuterHandbook)));
                    if (docref)
                    {
                        errorText = "На указанный тип документов есть ссылки со стороны других типов.";
                        return false;
                    }

                    // OfType narrows DocFlow to ScanFlow entries, the ones that carry
                    // DocTypeGenId.
                    var docCount = db.DocFlow.OfType<ScanFlow>().Count(c => c.DocTypeGenId == id);
                    if (docCount > 0)
                    {
                        errorText = "Данный тип уже используется в системе хранения документов.";
                        return false;
                    }

                    var typeLynx = db.DocTypesLynx.Count(c => c.GeneralId == id);
                    if (typeLynx > 0)
                    {
                        errorText = "К данному типу привязаны типы из используемых систем ЭДО.";
                        return false;
                    }

                    db.DocTypesGeneral.Remove(generalType);
                    return db.SaveChanges() > 0;
                }
                catch (Exception ex)
                {
                    // Any failure in the queries or in SaveChanges is logged and replaced by a
                    // general message, so the caller only sees false.
                    Logger.Error(ex);
                    errorText = "Ошибка при удалении типа. Более подробная информация в протоколе работы программы.";
                    return false;
                }
            }
        }

        /// <summary>
        /// Sets storagePeriod on every descendant of the type but not on the type itself; passing
        /// null clears their periods. All changes go out in one SaveChanges call.
        /// </summary>
        public void UpdateChildsPeriod(int id, int? storagePeriod)
        {
            using (var db = DbContextBuilder.Build())
            {
                var generalType = db.DocTypesGeneral.FirstOrDefault(w => w.Id == id);
                // The returned entities are tracked by this same context, which is why changing
                // them and calling SaveChanges on db stores the new values.
                var types = GetHierarchyType(db, generalType);
                foreach (var type in types)
                {
                    type.StoragePeriod = storagePeriod;
                }
                db.SaveChanges();
            }
        }

        public List<GeneralDocType> FetchGeneralDocTypeList()
        {
            var result = new List<GeneralDocType>();
            using (var db = DbContextBuilder.Build())
            {
                // The whole list is loaded once so that the parent-name lookup below searches
                // memory instead of querying per row.
                var types = db.DocTypesGeneral.OrderBy(o => o.ViewOrder).ToList();
                foreach (var item in types)
                {
                    // StoragePeriodYear converts months to whole years with Math.Round, which by
                    // default rounds halves to the even number: 18 months gives 2, 30 gives 2, 6
                    // gives 0; null or 0 gives null.
                    result.Add(new GeneralDocType()
                    {
                        Alias = item.Alias,
                        Description = item.Description,
                        Id = item.Id,
                        Name = item.Name,
                        OuterHandbook = item.OuterHandbook,
                        ParentId = item.ParentId,
                        ViewOrder = item.ViewOrder,
                        TypeCode = item.TypeCode,
                        ParentName = types.FirstOrDefault(f => f.Id == item.ParentId)?.Name,
                        FullName = item.FullName,
                        StoragePeriod = item.StoragePeriod,
                        StoragePeriodYear = item.StoragePeriod != null && item.StoragePeriod != 0 ? (int)Math.Round((decimal)item.StoragePeriod / 12M) : (int?)null,
                    });
                }
                // Counts stored scans per DocTypeGenId in the database; types with no scans get no
                // count here, and groups whose key matches no loaded type are skipped below.
                var counts = (from scan in db.DocFlow.OfType<ScanFlow>()
                              group scan by scan.DocTypeGenId into typeid
                              select new
                              {
                                  DocTypeId = typeid.Key,
                                  Count = typeid.Count()
                              }).ToList();

                foreach (var item in counts)
                {
                    var row = result.FirstOrDefault(f => f.Id == item.DocTypeId);
                    if (row != null)
                        row.DocumentCount = item.Count;
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the children of generalType, then their descendants depth-first, one query per node.
        /// generalType itself is not included.
        /// </summary>
        List<DocTypesGeneral> GetHierarchyType(SafeKeepEntities db, DocTypesGeneral generalType)
        {
            List<DocTypesGeneral> outTypes = new List<DocTypesGeneral>();
            var types = db.DocTypesGeneral.Where(w => w.ParentId == generalType.Id).ToList();
            outTypes.AddRange(types);
            // Children of a node are added before any of their own descendants. For example, A
            // with children B and C, where B has D and C has E, yields B, C, D, E.
            foreach (var type in types)
            {
                outTypes.AddRange(GetHierarchyType(db, type));
            }
            return outTypes;
        }

        /// <summary>
        /// Получить список типов других систем по соотвествующим типам нашей системы
        /// </summary>
        /// <param name="gentypeIds">массив id типов нашей системы</param>
        /// <param name="flowType">тип системы</param>
        /// <returns></returns>
        public static int[] GetLynxType(int[] gentypeIds, FlowType flowType)
        {
            int[] lynxtypeIds = null;
            using (var db = DbContextBuilder.Build())
            {
                // Contains becomes an IN filter on GeneralId, and TypeStorage keeps only mappings
                // of the given system. Distinct drops repeats when several general types map to
                // the same external id; no match gives an empty array.
                lynxtypeIds = db.DocTypesLynx.Where(w => gentypeIds.Contains(w.GeneralId) && w.TypeStorage == (byte)flowType).Select(s => s.AnotherId).Distinct().ToArray();
            }
            return lynxtypeIds;
        }

        /// <summary>
        /// Получить тип нашей системы по переданному типу другой системы
        /// </summary>
        /// <param name="typeId">Id внешнего типа</param>
        /// <param name="flowType">тип источника типов</param>
        /// <returns></returns>
        public static int GetReverceLynxType(object typeId, FlowType flowType)
        {
            // typeId must be a string: for Diadoc it is matched against Name, for Sbis against
            // TypeName. Any other flow type or a non-string typeId returns 0, as does a name with
            // no mapping. If several mappings match, the first row the database returns is used,
            // with no ordering.
            using (var db = DbContextBuilder.Build())
            {
                if (flowType == FlowType.DiadocFlow && typeId is string)
                {
                    var gentypeIds = from dt in db.DocTypesDiadoc
                                     join lynx in db.DocTypesLynx on dt.Id equals lynx.AnotherId
                                     where dt.Name == typeId.ToString() && lynx.TypeStorage == (byte)flowType
                                     select lynx.GeneralId;

                    return gentypeIds.FirstOrDefault();
                }
                if (flowType == FlowType.SbisFlow && typeId is string)
                {
                    // Same lookup as the Diadoc branch, written in method syntax, with the
                    // TypeStorage filter applied to DocTypesLynx before the join.
                    var gentypeIds = db.DocTypesSbis.Where(w => w.TypeName == typeId.ToString())
                                        .Join(db.DocTypesLynx.Where(lynx => lynx.TypeStorage == (byte)flowType), dt => dt.Id, lynx => lynx.AnotherId,
                                            (dt, lynx) => new
                                            {
                                                dt,
                                                lynx
                                            })
                                        .Select(s => s.lynx.GeneralId);

                    return gentypeIds.FirstOrDefault();
                }
                return 0;
            }
        }

        /// <summary>
        /// Получить список соответствия типов документов
        /// </summary>
        /// <returns></returns>
        public static List<GenTypesLynx> GetReverceLynxTypeList()
        {
            using (var db = DbContextBuilder.Build())
            {
                // Both queries are deferred; nothing runs until ToList on their Union, which sends
                // them as one combined query.
                var diads =
                    db.DocTypesDiadoc.Join(db.DocTypesLynx, dt => dt.Id, lynx => lynx.AnotherId, (dt, lynx) => new
                    {
                        dt,
                        lynx
                    }).Where(f => f.lynx.TypeStorage == (byte)FlowType.DiadocFlow)
                .Select(g => new GenTypesLynx()
                {
                    GeneralId = g.lynx.GeneralId,
                    TypeId = g.dt.Id,
                    TypeName = g.dt.Name,
                    Flow = FlowType.DiadocFlow
                });



                var sbis = db.DocTypesSbis.Join(db.DocTypesLynx, dt => dt.Id, lynx => lynx.AnotherId, (dt, lynx) => new
                {
                    dt,
                    lynx
                }).Where(f => f.lynx.TypeStorage == (byte)FlowType.SbisFlow)
                .Select(g => new GenTypesLynx()
                {
                    GeneralId = g.lynx.GeneralId,
                    TypeId = g.dt.Id,
                    TypeName = g.dt.TypeName,
                    Flow = FlowType.SbisFlow
                });

                // Rows from the two sources differ in Flow, so the union keeps them all unless one
                // source yields identical rows.
                return diads.Union(sbis).ToList();
            }
        }

        /// <summary>
        /// Looks up the row by its current Alias. The default "1" is the alias SetDocumentType
        /// gives the type created with TypeCode 1, but aliases can be changed through
        /// UpdateDocumentType.
        /// </summary>
        public static int GetSpecificTypeId(string alias = "1")
        {
            using (var db = DbContextBuilder.Build())
            {
                int? id = db.DocTypesGeneral.FirstOrDefault(f => f.Alias == alias)?.Id;
                return id.Value;
            }
        }
    }
}
