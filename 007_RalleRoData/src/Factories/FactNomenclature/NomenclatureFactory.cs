/*
 * Reads and writes nomenclature sections and selects the documents a section's filing rules would
 * take in. Create, update and delete each open a fresh context, copy fields between the
 * NomenclatureRow view and the Nomenclature entity, and commit with a single SaveChanges. Reads
 * build an IQueryable that ProcQuery runs and maps back to rows. Deletion refuses a section that
 * already has NomenclatureStory entries; otherwise it removes the section's permissions, folders
 * and extra links along with it. FetchDocumentsForNomenc parses the section's JSON FillingRules
 * and queries Diadoc, SBIS, scan and KIAS documents with shared organisation, department, date and
 * archive filters plus the rules, then merges them and marks each with an inclusion state.
 */
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Nomenclature;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using QuasaNex.Domain.Items.ObjectFolders;
using RalleRo.Data.Items.KIAS;
using Newtonsoft.Json;
using NLog;

namespace RalleRo.Data.Factories.FactNomenclature
{
    /// <summary>
    /// Each method builds its own context through DbContextBuilder and disposes it before
    /// returning, so no tracked entity survives from one call to the next. Most methods catch
    /// exceptions and return 0, null or an error text instead of throwing; UpdateNomenclature and
    /// the two removal methods let exceptions propagate.
    /// </summary>
    public class NomenclatureFactory : DbFactory
    {
        /// <summary>
        /// Inserts a new section built from the row and returns its database Id, or 0 when nothing
        /// was saved or any exception was logged. The row's Id is ignored.
        /// </summary>
        public int SetNomenclature(NomenclatureRow row)
        {
            try
            {
                using (var dbRalleRo = DbContextBuilder.Build())
                {
                    // The entity is filled field by field from the row; DepartamentId on the row
                    // maps to DepartmentId on the entity, and the DepotMethod enum is stored as a
                    // byte that ProcQuery casts back.
                    var upd = new Nomenclature
                    {
                        Name = row.Name,
                        IndexNmc = row.IndexNmc,
                        Kind = row.Kind,
                        Remark = row.Remark,
                        BeginDate = row.BeginDate,
                        EndDate = row.EndDate,
                        StorageDate = row.StorageDate,
                        SubjectId = row.SubjectId,
                        DepartmentId = row.DepartamentId,
                        StorageMonth = row.StorageMonth,
                        FillingRules = row.FillingRules,
                        DisplayRules = row.DisplayRules,
                        StorageMethod = (byte)row.StorageMethod,
                        StoragePoint = row.StoragePoint
                    };
                    dbRalleRo.Nomenclature.Add(upd);
                    // upd.Id is read after SaveChanges, which fills in the key generated on
                    // insert; a zero affected-row count returns 0 instead.
                    return dbRalleRo.SaveChanges() > 0 ? upd.Id : 0;
                }
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged and reported as 0 exactly like any other
                // exception, so the caller cannot tell them apart.
                Logger.Error(ex);
                return 0;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return 0;
            }
        }

        /// <summary>
        /// Overwrites every editable field of the section with the row's values; returns false when
        /// no section has row.Id or when SaveChanges reports no affected rows.
        /// </summary>
        public bool UpdateNomenclature(NomenclatureRow row)
        {
            using (var dbRalleRo = DbContextBuilder.Build())
            {
                var result = false;
                // The entity is loaded and tracked by this context, so the plain property
                // assignments below are what SaveChanges writes back.
                var upd = dbRalleRo.Nomenclature.FirstOrDefault(w => w.Id == row.Id);

                if (upd != null)
                {
                    upd.Name = row.Name;
                    upd.IndexNmc = row.IndexNmc;
                    upd.Kind = row.Kind;
                    upd.Remark = row.Remark;
                    upd.BeginDate = row.BeginDate;
                    upd.EndDate = row.EndDate;
                    upd.StorageDate = row.StorageDate;
                    upd.SubjectId = row.SubjectId;
                    upd.DepartmentId = row.DepartamentId;
                    upd.StorageMonth = row.StorageMonth;
                    upd.FillingRules = row.FillingRules;
                    upd.DisplayRules = row.DisplayRules;
                    // Same byte storage of the enum as in SetNomenclature.
                    upd.StorageMethod = (byte)row.StorageMethod;
                    upd.StoragePoint = row.StoragePoint;
                    result = dbRalleRo.SaveChanges() > 0;
                }
                return result;
            }
        }

        /// <summary>
        /// An empty id array disables the id filter, so this returns every section.
        /// </summary>
        public List<NomenclatureRow> FetchNomenclatureList() => FetchNomenclatureList(new int[0]);

        /// <summary>
        /// With ids given, only those sections are returned; with none, all of them. Returns null
        /// after logging any exception.
        /// </summary>
        public List<NomenclatureRow> FetchNomenclatureList(params int[] ids)
        {
            using (var dbRalleRo = DbContextBuilder.Build())
            {
                try
                {
                    var result = new List<NomenclatureRow>();
                    // NomenclatureStory is included so ProcQuery's DocCount counts the loaded
                    // story entries.
                    var query = dbRalleRo.Nomenclature.Include(i => i.NomenclatureStory).Where(w => (ids.Count() == 0 || ids.Contains(w.Id)));

                    return ProcQuery(query);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Zero for year or orgId means no filter on that field; depId of 0 or -1 both mean any
        /// department. For example (0, 5, -1) returns every section of subject 5 regardless of year
        /// or department.
        /// </summary>
        public List<NomenclatureRow> FetchNomenclatureList(int year, int orgId, int depId)
        {
            using (var dbRalleRo = DbContextBuilder.Build())
            {
                try
                {
                    var result = new List<NomenclatureRow>();
                    // The year is taken from BeginDate, so a section whose BeginDate is null
                    // matches only when year is 0.
                    var query = dbRalleRo.Nomenclature.Where(w =>
                        (year == 0 || w.BeginDate.Value.Year == year) &&
                        (orgId == 0 || w.SubjectId == orgId) &&
                        ((depId == -1) || (depId == 0) || (w.DepartmentId == depId)));

                    return ProcQuery(query);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Sections with the given index (one per year); null on error.
        /// </summary>
        public List<NomenclatureRow> FetchNomenclatureListByIndexNmc(string indexNmc)
        {
            using (var dbRalleRo = DbContextBuilder.Build())
            {
                try
                {
                    // Every row with an equal IndexNmc is returned, whatever its year.
                    return ProcQuery(dbRalleRo.Nomenclature.Where(w => w.IndexNmc == indexNmc));
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the sections that have a NomenclatureStory entry for the given document, with
        /// subject and department loaded for display names; null after logging any exception.
        /// </summary>
        public List<NomenclatureRow> GetNomenclatureList(long docId)
        {
            using (var dbRalleRo = DbContextBuilder.Build())
            {
                try
                {
                    var result = new List<NomenclatureRow>();
                    // The join yields one row per matching story entry, so a section linked to the
                    // same document by two story rows appears twice.
                    var query = (from nomen in dbRalleRo.Nomenclature.Include(i => i.Subjects).Include(i => i.DepartmentGeneral)
                                 join story in dbRalleRo.NomenclatureStory on nomen.Id equals story.NomenclatureId
                                 where story.DocFlowId == docId
                                 select nomen);
                    return ProcQuery(query);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs the query and maps each entity to a NomenclatureRow, including display-only fields
        /// such as KindName, DocCount, Year and the organisation and department names. Every caller
        /// invokes it inside its open context.
        /// </summary>
        private static List<NomenclatureRow> ProcQuery(IQueryable<Nomenclature> query)
        {
            var result = new List<NomenclatureRow>();
            // ToList executes the query here, while the caller's context is still alive;
            // enumerating after disposal would fail.
            foreach (var row in query.ToList())
            {
                // KindName is null when Kind is null, otherwise the KindDict value whose key
                // equals Kind (the type's default if no key matches). Year falls back to the
                // current year when BeginDate is null, and the display names are null when the
                // related subject or department is not present.
                result.Add(new NomenclatureRow
                {
                    Id = row.Id,
                    Name = row.Name,
                    IndexNmc = row.IndexNmc,
                    Kind = row.Kind,
                    KindName = row.Kind != null ? NomenclatureRow.KindDict.FirstOrDefault(f => f.Key == (row.Kind ?? 0)).Value : null,
                    Remark = row.Remark,
                    BeginDate = row.BeginDate,
                    EndDate = row.EndDate,
                    StorageDate = row.StorageDate,
                    SubjectId = row.SubjectId,
                    DepartamentId = row.DepartmentId,
                    StorageMonth = row.StorageMonth,
                    DocCount = row.NomenclatureStory.Count,
                    FillingRules = row.FillingRules,
                    DisplayRules = row.DisplayRules,
                    Year = ((row.BeginDate == null) ? DateTime.Now.Year : row.BeginDate.Value.Year),
                    DisplayOrgName = row.Subjects?.Short_Name,
                    DisplayDepartName = row.DepartmentGeneral?.Name,
                    StorageMethod = (DepotMethod)row.StorageMethod,
                    StoragePoint = row.StoragePoint
                });
            }
            return result;
        }

        /// <summary>
        /// Deletes one section and its dependent rows in a single SaveChanges. Returns false with a
        /// message in error when documents are already included, or when nothing at all was
        /// deleted, for instance for an unknown id that has no permissions, folders or links.
        /// </summary>
        public bool RemoveNomenclature(int id, out string error)
        {
            bool flag = true;
            error = string.Empty;
            using (SafeKeepEntities dbRalleRo = DbContextBuilder.Build())
            {
                // Any story entry blocks the whole deletion before anything is marked for removal.
                if (dbRalleRo.NomenclatureStory.Any(a => a.NomenclatureId == id))
                {
                    error = "В данную номенклатуру уже включены документы. Удаление невозможно.";
                    return false;
                }

                // Permission rows are removed with the section so they do not point at a deleted
                // id.
                var perms = dbRalleRo.PermNomenclature.Where(w => w.NomenclatureId == id);
                if (perms != null)
                {
                    dbRalleRo.PermNomenclature.RemoveRange(perms);
                }

                // Folders are matched by both ObjectId and the Nomenclature scope, since
                // ObjectFolders holds folders for several object kinds.
                var folders = dbRalleRo.ObjectFolders.Where(w => w.ObjectId == id && w.ObjectScope == (short)ObjectFolderScope.Nomenclature);
                if (folders != null)
                {
                    dbRalleRo.ObjectFolders.RemoveRange(folders);
                }

                var links = dbRalleRo.NomenclatureAddLink.Where(w => w.NomenclatureId == id).ToList();
                if (links != null)
                {
                    dbRalleRo.NomenclatureAddLink.RemoveRange(links);
                }

                // The section itself is removed last, but all removals are committed together by
                // the one SaveChanges below.
                var nomenc = dbRalleRo.Nomenclature.FirstOrDefault(f => f.Id == id);
                if (nomenc != null)
                {
                    dbRalleRo.Nomenclature.Remove(nomenc);
                }

                // A zero count means not even the section row existed, which is reported with the
                // removal-failure message.
                if (dbRalleRo.SaveChanges() == 0)
                {
                    error = "Неудача при удалении номенклатуры.";
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Deletes every section of one subject whose BeginDate falls in the given year, together
        /// with their permissions, folders and links, using the same rules as RemoveNomenclature:
        /// any included document blocks everything, and zero affected rows returns false with a
        /// message.
        /// </summary>
        public bool RemoveAllNomenclature(int subjid, int year, out string error)
        {
            bool flag = true;
            error = string.Empty;
            using (SafeKeepEntities dbRalleRo = DbContextBuilder.Build())
            {
                // nomencs stays an unexecuted query of ids; each statement below embeds it as a
                // subquery instead of loading the ids once.
                var nomencs = dbRalleRo.Nomenclature.Where(w => w.SubjectId == subjid && w.BeginDate.Value.Year == year).Select(s => s.Id);
                // A single included document in any of the matching sections blocks the removal of
                // all of them.
                if (dbRalleRo.NomenclatureStory.Any(a => nomencs.Contains(a.NomenclatureId)))
                {
                    error = "В разделах номенклатуры для данной организации уже есть включенные документы. Удаление невозможно.";
                    return false;
                }

                var perms = dbRalleRo.PermNomenclature.Where(w => nomencs.Contains(w.NomenclatureId));
                if (perms != null)
                {
                    dbRalleRo.PermNomenclature.RemoveRange(perms);
                }

                // ObjectId is nullable here; null ids are compared as 0 so they can be tested
                // against the id set.
                var folders = dbRalleRo.ObjectFolders.Where(w => nomencs.Contains(w.ObjectId ?? 0) && w.ObjectScope == (short)ObjectFolderScope.Nomenclature);
                if (folders != null)
                {
                    dbRalleRo.ObjectFolders.RemoveRange(folders);
                }

                var links = dbRalleRo.NomenclatureAddLink.Where(w => nomencs.Contains(w.NomenclatureId)).ToList();
                if (links != null)
                {
                    dbRalleRo.NomenclatureAddLink.RemoveRange(links);
                }

                // If no section matches the subject and year, every list is empty, SaveChanges
                // returns 0, and the method reports failure.
                var nomenc = dbRalleRo.Nomenclature.Where(f => nomencs.Contains(f.Id)).ToList();
                if (nomenc != null)
                {
                    dbRalleRo.Nomenclature.RemoveRange(nomenc);
                }

                if (dbRalleRo.SaveChanges() == 0)
                {
                    error = "Неудача при удалении разделов номенклатуры.";
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Builds the candidate document list for a section from the four flow types chosen in
        /// criteria.Flows. The result is the union of the per-flow lists, sorted by name and marked
        /// with where each document is already included. On any exception it logs and returns an
        /// error text with a null list; an unknown nomencId ends there too, because nomenc is
        /// dereferenced without a null check.
        /// </summary>
        public (string error, List<NomencDocToAdd> list) FetchDocumentsForNomenc(int nomencId, NomencCriteria criteria)
        {
            try
            {
                List<NomencDocToAdd> result;
                using (var conn = DbContextBuilder.Build())
                {
                    var parNomencId = nomencId;
                    var parCriteria = criteria;

                    // The general type id returned here is used only by the SBIS file-name filter
                    // below.
                    var nonformalTypeId = GeneralDocumentTypeFactory.GetSpecificTypeId("1");
                    var nomenc = conn.Nomenclature.FirstOrDefault(f => f.Id == parNomencId);
                    // A null FillingRules value yields an empty rule object, which skips all rule
                    // filters in the blocks below.
                    var filia = nomenc.FillingRules == null ? new FilingRuleObject() : JsonConvert.DeserializeObject<FilingRuleObject>(nomenc.FillingRules);
                    // The rule's type and counterparty ids become nullable ints, the element type
                    // the Contains filters below compare against.
                    var castType = filia.Types.Cast<int?>().ToArray();
                    var castCounter = filia.Counteragents.Cast<int?>().ToArray();
                    //  1 Для диадока по КНД нужно найти файлы-документы по их имени файлы, которые содержат искомый КНД
                    long[] knddocIds = { };
                    // KND codes are matched by searching the text of root XML media for a KND
                    // attribute; the ids found are the documents linked to those media through
                    // InterMedia.
                    if (filia.Knd.Length > 0)
                    {
                        //  1.1 Строим условие для поиска по n-ой КНД

                        var contains = filia.Knd.Aggregate(new List<string>(), (o, a) =>
                        {
                            // Each code becomes a search fragment such as КНД="A" for code A;
                            // duplicates are dropped so each fragment is tested once.
                            o.Add($"КНД=\"{a}\"");
                            return o;
                        }).Distinct().ToArray();
                        // 1.2 Получаем строки с КНД

                        knddocIds = (from media in conn.Media.AsNoTracking()
                                     join inter in conn.InterMedia on media.Id equals inter.MediaId
                                     where media.DocRoot && media.contentType == ".xml" && contains.Any(
                                               a => media.InnerText.Contains(a))
                                     select
                                     inter.DocFlowId).Distinct().ToArray();
                    }

                    // These flags are true only when the KND search found documents and when
                    // file-name masks exist. A KND rule that finds nothing therefore contributes
                    // nothing to the filters below.
                    var knddocIdsLenght = knddocIds.Length > 0;
                    var fileNamesLenght = filia.FileNames.Length > 0;


                    var dbStory = conn.NomenclatureStory;
                    // Each flow's query carries its own exec flag in its where clause, so an
                    // unselected flow still runs but returns no rows.
                    var execDiadoc = parCriteria.Flows.Any(a => a == FlowType.DiadocFlow);
                    // The rule's general type ids are translated to Diadoc type names through
                    // DocTypesLynx rows stored for DiadocFlow. xxx and yyy are kept as queries
                    // because the projection below reuses them.
                    var xxx = conn.DocTypesLynx.Where(w => castType.Contains(w.GeneralId) && w.TypeStorage == (int)FlowType.DiadocFlow);
                    var typelynxdia = xxx.Select(s => s.AnotherId).Cast<int?>().ToArray();
                    var yyy = conn.DocTypesDiadoc.Where(w => typelynxdia.Contains(w.Id));
                    var diatype = yyy.Select(s => s.Name).ToArray();
                    // The section's department is mapped the same way to Diadoc department ids
                    // through DepartmentLynx and DiadocDepartment.
                    var deplynxdia = conn.DepartmentLynx.Where(w => w.GeneralId == nomenc.DepartmentId && w.TypeStorage == (int)FlowType.DiadocFlow).Select(s => s.AnotherId).ToArray();
                    var diadep = conn.DiadocDepartment.Where(w => deplynxdia.Contains(w.Id)).Select(s => s.DepartmentId).ToArray();

                    // The base Diadoc filter keeps non-archived documents of the section's subject
                    // within the optional date range, passes only documents in no section unless
                    // AllDocument is set, and matches the department either against the fixed
                    // value used when the section has none or against the mapped Diadoc
                    // departments.
                    var diaDoc = conn.DocFlow.OfType<DiadocFlow>()
                        .Where(w => (parCriteria.AllDocument || !dbStory.Any(a => a.DocFlowId == w.Id))
                        && w.OrganiztionId == nomenc.SubjectId
                        && ((nomenc.DepartmentId.HasValue == false && w.DepartmentId == "00000000-0000-0000-0000-000000000000") || diadep.Contains(w.DepartmentId))
                        && w.DocFlowDate >= ((parCriteria.BeginDate == null) ? DateTime.MinValue : parCriteria.BeginDate)
                        && w.DocFlowDate <= ((parCriteria.EndDate == null) ? DateTime.MaxValue : parCriteria.EndDate)
                        && w.IsArchive == false
                        && execDiadoc);

                    if (!filia.IsEmpty())
                    {
                        // Задано одно из условий.
                        if (knddocIdsLenght || fileNamesLenght || filia.TypesOrAnd)
                        {
                            // When KND hits, file masks or TypesOrAnd apply, a document passes if
                            // any one matches: a KND hit, a title matching a mask with * turned
                            // into the SQL % wildcard, or, with TypesOrAnd, a general or mapped
                            // Diadoc type. For example, mask Act* gives LIKE 'Act%'.
                            diaDoc = diaDoc.Where(w =>
                                knddocIds.Any(a => a == w.Id && knddocIdsLenght) ||
                                filia.FileNames.Any(a => (fileNamesLenght) && (DbFunctions.Like(w.Title, a.Replace("*", "%")))) ||
                                (filia.TypesOrAnd
                                 && ((castType.Contains(w.DocTypeGenId)) || diatype.Contains(w.Type))));
                        }

                        // Without TypesOrAnd, types are an extra required condition. For example,
                        // mask Act* with type 3 keeps only titles starting with Act that also have
                        // general type 3 or its mapped Diadoc type name.
                        if (filia.Types.Length > 0 && !filia.TypesOrAnd)
                        {
                            diaDoc = diaDoc.Where(w =>
                                (castType.Contains(w.DocTypeGenId)) || diatype.Contains(w.Type));
                        }

                        // Counterparties always narrow the result further, independent of the
                        // other rule parts.
                        if (filia.Counteragents.Length > 0)
                        {
                            diaDoc = diaDoc.Where(w => castCounter.Contains(w.CounteragentId));
                        }
                    }

                    // The general type id is recovered from the Diadoc type name through the same
                    // mapping; the int? cast lets a name with no mapping produce null. Inbound and
                    // Outbound directions get Russian labels, and any other value becomes empty.
                    var diaList = diaDoc.Select(s => new NomencDocToAdd
                    {
                        DocFlowId = s.Id,
                        DocName = s.Title,
                        Docdate = s.DocFlowDate,
                        DocFlowType = (FlowType)s.FlowType,
                        OrgId = s.OrganiztionId,
                        CounteragentId = s.CounteragentId,
                        GeneralDocTypeId = (int?)xxx.FirstOrDefault(f => f.AnotherId == yyy.FirstOrDefault(y => y.Name == s.Type).Id).GeneralId,
                        Direction = (s.Direction == "Inbound" ? "Входящий" :
                                    s.Direction == "Outbound" ? "Исходящий" : string.Empty)
                    }).ToList();

                    //
                    // 
                    // 
                    // Support SBIS-API
                    //
                    var execSbis = parCriteria.Flows.Any(a => a == FlowType.SbisFlow);
                    // SBIS uses the same lynx mapping with SbisFlow storage: general types become
                    // SBIS aliases, and the department is resolved through DepartmentLynx to
                    // DiadocDepartment ids.
                    var typelynxsbis =
                        conn.DocTypesLynx.Where(w => castType.Contains(w.GeneralId) && w.TypeStorage == (int)FlowType.SbisFlow).Select(s => s.AnotherId).Cast<int?>()
                            .ToArray();
                    var sbistype = conn.DocTypesSbis.Where(w => typelynxsbis.Contains(w.Id)).Select(s => s.Alias).ToArray();
                    var deplynxsbis =
                        conn.DepartmentLynx.Where(w => w.GeneralId == nomenc.DepartmentId && w.TypeStorage == (int)FlowType.SbisFlow).Select(s => s.AnotherId).ToArray();
                    var sbisdep =
                        conn.DiadocDepartment.Where(w => deplynxsbis.Contains(w.Id)).Select(s => s.DepartmentId).ToArray();

                    // Lists the SBIS type names linked to the general type id fetched at the
                    // start; the file-name filter compares against the first of them.
                    var sbistypeName =
                        from lynx in conn.DocTypesLynx
                        join sbistyp in conn.DocTypesSbis on lynx.AnotherId equals sbistyp.Id
                        where lynx.TypeStorage == (int)FlowType.SbisFlow && lynx.GeneralId == nonformalTypeId
                        select sbistyp.TypeName;

                    // Unlike Diadoc, a section without a department accepts SBIS documents from
                    // any department. When the KND search found documents, the base query already
                    // limits SBIS to those ids.
                    var sbisDoc = from docflow in conn.DocFlow.OfType<SbisFlow>()
                                  where (parCriteria.AllDocument || !dbStory.Any(a => a.DocFlowId == docflow.Id))
                                  && docflow.OrganiztionId == nomenc.SubjectId
                                  && ((!nomenc.DepartmentId.HasValue) || (sbisdep.Contains(docflow.DepartmentId)))
                                  && docflow.DocFlowDate >= ((parCriteria.BeginDate == null) ? DateTime.MinValue : parCriteria.BeginDate)
                                  && docflow.DocFlowDate <= ((parCriteria.EndDate == null) ? DateTime.MaxValue : parCriteria.EndDate)
                                  && (!knddocIdsLenght || knddocIds.Any(a => knddocIdsLenght && a == docflow.Id)) &&
                                  docflow.IsArchive == false
                                  && execSbis
                                  select docflow;
                    if (!filia.IsEmpty())
                    {
                        // Задано одно из условий.
                        if (knddocIdsLenght || fileNamesLenght || filia.TypesOrAnd)
                        {
                            // The file-name branch for SBIS also requires the document's type to
                            // equal the first name from sbistypeName.
                            sbisDoc = sbisDoc.Where(w =>
                                knddocIds.Any(a => knddocIdsLenght && a == w.Id) ||
                                filia.FileNames.Any(a => fileNamesLenght && (DbFunctions.Like(w.DocName, a.Replace("*", "%"))) && w.DocType == sbistypeName.FirstOrDefault()) ||
                                (filia.TypesOrAnd && ((castType.Contains(w.DocTypeGenId)) || sbistype.Contains(w.DocType))));
                        }
                        if (filia.Counteragents.Length > 0)
                        {
                            sbisDoc = sbisDoc.Where(w => castCounter.Contains(w.CounteragentId));
                        }

                        if (filia.Types.Length > 0 && !filia.TypesOrAnd)
                        {
                            // The required-type filter for SBIS checks only the mapped aliases,
                            // not DocTypeGenId.
                            sbisDoc = sbisDoc.Where(w => sbistype.Contains(w.DocType));
                        }
                    }

                    // Direction is copied unchanged here, unlike the labelled directions of the
                    // other flows, and GeneralDocTypeId is left unset.
                    var sbisList = sbisDoc.Select(s => new NomencDocToAdd
                    {
                        DocFlowId = s.Id,
                        DocName = s.DocName,
                        Docdate = s.DocFlowDate,
                        DocFlowType = (FlowType)s.FlowType,
                        OrgId = s.OrganiztionId,
                        CounteragentId = s.CounteragentId,
                        Direction = s.Direction
                    }).ToList();


                    //
                    // 
                    // 
                    // Support Сканирование
                    //

                    var execScan = parCriteria.Flows.Any(a => a == FlowType.ScanFlow);
                    // Scan documents hold the department id directly, so it is compared with the
                    // section's DepartmentId without any mapping.
                    var scanDoc = from docflow in conn.DocFlow.OfType<ScanFlow>()
                                  where (parCriteria.AllDocument || !dbStory.Any(a => a.DocFlowId == docflow.Id))
                                  && docflow.OrganiztionId == nomenc.SubjectId
                                  && ((!nomenc.DepartmentId.HasValue) || (docflow.DepartamentId == nomenc.DepartmentId))
                                  && docflow.DocFlowDate >= ((parCriteria.BeginDate == null) ? DateTime.MinValue : parCriteria.BeginDate)
                                  && docflow.DocFlowDate <= ((parCriteria.EndDate == null) ? DateTime.MaxValue : parCriteria.EndDate)
                                  && docflow.IsArchive == false
                                  && execScan
                                  select docflow;
                    if (!filia.IsEmpty())
                    {
                        // Задано одно из условий.
                        if (knddocIdsLenght || fileNamesLenght || filia.TypesOrAnd)
                        {
                            // Scan masks are matched against Name, and types only against
                            // DocTypeGenId.
                            scanDoc = scanDoc.Where(w =>
                                knddocIds.Any(a => knddocIdsLenght && a == w.Id) ||
                                filia.FileNames.Any(a => fileNamesLenght && (DbFunctions.Like(w.Name, a.Replace("*", "%")))) ||
                                (filia.TypesOrAnd && ((castType.Contains(w.DocTypeGenId)))));
                        }
                        if (filia.Counteragents.Length > 0)
                        {
                            scanDoc = scanDoc.Where(w => castCounter.Contains(w.CounteragentId));
                        }

                        if (filia.Types.Length > 0 && !filia.TypesOrAnd)
                        {
                            scanDoc = scanDoc.Where(w => castType.Contains(w.DocTypeGenId));
                        }
                    }

                    // Scan directions add the Inner label to the Inbound and Outbound mapping, and
                    // the general type is taken straight from the document.
                    var scanList = scanDoc.Select(s => new NomencDocToAdd
                    {
                        DocFlowId = s.Id,
                        DocName = s.Name,
                        Docdate = s.DocFlowDate,
                        DocFlowType = (FlowType)s.FlowType,
                        OrgId = s.OrganiztionId,
                        CounteragentId = s.CounteragentId,
                        GeneralDocTypeId = s.DocTypeGenId,
                        Direction = (s.Direction == "Inbound" ? "Входящий" :
                                    s.Direction == "Outbound" ? "Исходящий" :
                                    s.Direction == "Inner" ? "Внутренний" : string.Empty)
                    }).ToList();


                    var execKias = parCriteria.Flows.Any(a => a == FlowType.ScanFlow);
                    // KIAS documents use the same base filters as scans, and the department is
                    // compared directly.
                    var kiasDoc = from docflow in conn.DocFlow.OfType<KiasDocument>()
                                  where (parCriteria.AllDocument || !dbStory.Any(a => a.DocFlowId == docflow.Id))
                                  && docflow.OrganiztionId == nomenc.SubjectId
                                  && ((!nomenc.DepartmentId.HasValue) || (docflow.DepartmentId == nomenc.DepartmentId))
                                  && docflow.DocFlowDate >= ((parCriteria.BeginDate == null) ? DateTime.MinValue : parCriteria.BeginDate)
                                  && docflow.DocFlowDate <= ((parCriteria.EndDate == null) ? DateTime.MaxValue : parCriteria.EndDate)
                                  && docflow.IsArchive == false
                                  && execKias
                                  select docflow;
                    if (!filia.IsEmpty())
                    {
                        // Задано одно из условий.
                        if (knddocIdsLenght || fileNamesLenght || filia.TypesOrAnd)
                        {
                            // For KIAS, masks are matched against the document number.
                            kiasDoc = kiasDoc.Where(w =>
                                knddocIds.Any(a => knddocIdsLenght && a == w.Id) ||
                                filia.FileNames.Any(a => fileNamesLenght && (DbFunctions.Like(w.DocNo, a.Replace("*", "%")))) ||
                                (filia.TypesOrAnd && ((castType.Contains(w.DocTypeGenId)))));
                        }
                        if (filia.Counteragents.Length > 0)
                        {
                            kiasDoc = kiasDoc.Where(w => castCounter.Contains(w.CounteragentId));
                        }

                        if (filia.Types.Length > 0 && !filia.TypesOrAnd)
                        {
                            kiasDoc = kiasDoc.Where(w => castType.Contains(w.DocTypeGenId));
                        }
                    }

                    // Every KIAS document is reported with the incoming label.
                    var kiasList = kiasDoc.Select(s => new NomencDocToAdd
                    {
                        DocFlowId = s.Id,
                        DocName = s.DocNo,
                        Docdate = s.DocFlowDate,
                        DocFlowType = (FlowType)s.FlowType,
                        OrgId = s.OrganiztionId,
                        CounteragentId = s.CounteragentId,
                        GeneralDocTypeId = s.DocTypeGenId,
                        Direction = "Входящий" // Direction только входящие
                    }).ToList();



                    // The four lists are combined in memory and sorted by DocName.
                    result = diaList.Union(scanList).Union(sbisList).Union(kiasList).OrderBy(o => o.DocName).ToList();
                    result.ForEach(fa =>
                    {
                        // Each document is checked against NomenclatureStory after sorting: InOwn
                        // if it is already in this section, otherwise InAnother if it is in any
                        // section, otherwise None. These are two queries per document.
                        fa.IncludingState = dbStory.Any(a => nomencId == a.NomenclatureId && fa.DocFlowId == a.DocFlowId)
                            ? InclusiveDoc.InOwn
                            : dbStory.Any(a => fa.DocFlowId == a.DocFlowId)
                                ? InclusiveDoc.InAnother
                                : InclusiveDoc.None;
                    });

                }

                // A successful call returns an empty error text; callers can test it to tell
                // success from the error tuple below.
                return (string.Empty, result);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return ("Ошибка при получении сведений. Подробнее в отчете о выполнении программы.", null);
            }
        }

        /// <summary>
        /// Errors are logged, not thrown, and an unknown id does nothing. The caller gets no sign of either.
        /// </summary>
        public void SetFillingRules(int nomencId, string rules)
        {
            try
            {
                using (var dbRalleRo = DbContextBuilder.Build())
                {
                    var upd = dbRalleRo.Nomenclature.FirstOrDefault(f => f.Id == nomencId);
                    if (upd != null)
                    {
                        // The text is stored as given, without JSON validation;
                        // FetchDocumentsForNomenc and FetchNimencListByRules deserialize it later.
                        upd.FillingRules = rules;
                        dbRalleRo.SaveChanges();
                    }

                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Returns every section whose filing rules list genType among their types, mapped like
        /// ProcQuery but without organisation and department names. Any exception, such as
        /// malformed rule JSON, gives null and is not logged.
        /// </summary>
        public List<NomenclatureRow> FetchNimencListByRules(int genType)
        {
            try
            {
                var result = new List<NomenclatureRow>();
                using (SafeKeepEntities conn = DbContextBuilder.Build())
                {
                    // All sections are read and filtered in memory, because the rules are JSON
                    // text the database query cannot inspect.
                    foreach (Nomenclature item in conn.Nomenclature)
                    {
                        // An empty or null FillingRules value gives an empty rule object, whose
                        // Types match no genType.
                        FilingRuleObject fil = string.IsNullOrEmpty(item.FillingRules) ? new FilingRuleObject() : JsonConvert.DeserializeObject<FilingRuleObject>(item.FillingRules);

                        if (fil.Types.Any(a => a == genType))
                        {
                            result.Add(new NomenclatureRow
                            {
                                Id = item.Id,
                                Name = item.Name,
                                IndexNmc = item.IndexNmc,
                                Kind = item.Kind,
                                KindName = item.Kind != null ? NomenclatureRow.KindDict.FirstOrDefault(f => f.Key == (item.Kind ?? 0)).Value : null,
                                Remark = item.Remark,
                                BeginDate = item.BeginDate,
                                EndDate = item.EndDate,
                                StorageDate = item.StorageDate,
                                SubjectId = item.SubjectId,
                                DepartamentId = item.DepartmentId,
                                StorageMonth = item.StorageMonth,
                                DocCount = item.NomenclatureStory.Count,
                                FillingRules = item.FillingRules,
                                DisplayRules = item.DisplayRules,
                                Year = ((item.BeginDate == null) ? DateTime.Now.Year : item.BeginDate.Value.Year),
                                StorageMethod = (DepotMethod)item.StorageMethod,
                                StoragePoint = item.StoragePoint,
                            });
                        }
                    }
                    return result;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
