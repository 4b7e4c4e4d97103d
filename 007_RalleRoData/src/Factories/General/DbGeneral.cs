/*
 * Answers two questions for the data layer: whether a document-flow status counts as finished, and
 * which subjects, document types and nomenclatures the current security context may see. The grant
 * set is built by querying several factories and filtering each list through SecContext.Obj. It is
 * then held in a process-wide MemoryCache under a single key, and FetchedGrantedData returns that
 * cached set, rebuilding it after expiry. Each granted list comes with a flag that is true when at
 * least one item was filtered out.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Caching;

using NLog;

using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.DocFlow;

using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;

namespace RalleRo.Data.Factories.General
{
    public class DbGeneral
    {
        /// <summary>
        /// A dedicated cache with its own limits of 100 MB and 10 percent of physical memory, with
        /// memory use checked once a minute; only the grant entry is stored in it.
        /// </summary>
        private static MemoryCache _cache = new MemoryCache("GrantCache", new NameValueCollection{
                        {"CacheMemoryLimitMegabytes", "100"},
                        {"PhysicalMemoryLimitPercentage", "10"},
                        {"PollingInterval", "00:01:00"}});

        /// <summary>
        /// Diadoc flow counts as finished when status is Success or Error, or statusRus equals the
        /// listed text. Sbis flow counts as finished when status is 7 or 9, or statusRus matches
        /// either listed text. Any other flow type returns false.
        /// </summary>
        public static bool IsStatusFinished(FlowType flowType, string status, string statusRus)
        {
            var result = false;
            if (flowType == FlowType.DiadocFlow)
            {
                if ((status == "Success") || (status == "Error"))
                    result = true;
                else if (statusRus == "Документооборот завершен")
                    result = true;
            }
            else if (flowType == FlowType.SbisFlow)
            {
                if ((status == "7") || (status == "9"))
                    result = true;
                else if ((statusRus == "Выполнение завершено успешно") || (statusRus == "Выполнение завершено с проблемами"))
                    result = true;
            }

            return result;
        }

        private static GrantedEntity fetchedGrantedData;
        public static GrantedEntity FetchedGrantedData {
            get
            {
                // Each read goes through the cache and overwrites the backing field with the
                // result, so a value assigned through the setter is replaced on the next read.
                return fetchedGrantedData = FetchGrantedEntityCache();
            }
            set { fetchedGrantedData = value; }
        }
        private static GrantedEntity FetchGrantedEntityCache()
        {
            //Права кэшируются на 10 минут, затем перечитываются
            GrantedEntity cachedData = _cache.Get("GrantCache") as GrantedEntity;

            if (cachedData != null)
                return cachedData;

            cachedData = FetchGrantedEntityData();

            // Expiry is absolute: the 600000 ms run from the moment of insertion, and reads in
            // that window do not extend it. If an entry already exists under the key, Add leaves
            // it in place.
            var cachingPolicy = new CacheItemPolicy() { AbsoluteExpiration = DateTime.Now.AddMilliseconds(600000) };
            _cache.Add("GrantCache", cachedData, cachingPolicy);
            return cachedData;
        }
        private static GrantedEntity FetchGrantedEntityData()
        {
            try
            {
                GrantedEntity result = new GrantedEntity();

                GeneralDocumentTypeFactory generalDocumentTypeFactory = new GeneralDocumentTypeFactory();

                // Only master subjects are considered; a subject enters SubjectIds when the
                // context grants OrgPermissions.See for it.
                var forAllSubj = new SubjectFactory().GetSubjectList(new int[0], false)
                                             .Where(w => w.Master).Select(s => s.Id);
                result.SubjectIds = forAllSubj.Where(w => SecContext.Obj.IsGrantForOrg(OrgPermissions.See, w)).ToArray();
                // Compares the total with the granted count. For example, 5 master subjects with 3
                // granted gives true, and 5 of 5 gives false.
                result.HasNoGrantedSubj = forAllSubj.Count() != result.SubjectIds.Length;


                var docTypes = generalDocumentTypeFactory.FetchGeneralDocTypeList();
                result.GeneralDocTypeIds = docTypes.Where(w =>
                    SecContext.Obj.IsGrantForDocType(DocPermissions.See, w.Id, 0, 0)).Select(s => s.Id).ToArray();
                result.HasNoGrantedGeneralIds = docTypes.Count() != result.GeneralDocTypeIds.Length;


                // Diadoc type names come from the reverse type list entries whose general type is
                // among the granted ones. The flag compares their count with the number
                // GetLynxType yields for every general type id in the Diadoc flow.
                result.DiadocDocType = GeneralDocumentTypeFactory.GetReverceLynxTypeList()
                    .Where(w => w.Flow == FlowType.DiadocFlow && result.GeneralDocTypeIds.Contains(w.GeneralId))
                    .Select(s => s.TypeName).ToArray();

                result.HasNoGrantedDiadocType = result.DiadocDocType.Count() !=
                                                GeneralDocumentTypeFactory.GetLynxType(
                                                        docTypes.Select(s => s.Id).ToArray(), FlowType.DiadocFlow).Length;


                // Same construction as the Diadoc names and flag, applied to the Sbis flow.
                result.SbisDocType = GeneralDocumentTypeFactory.GetReverceLynxTypeList()
                    .Where(w => w.Flow == FlowType.SbisFlow && result.GeneralDocTypeIds.Contains(w.GeneralId))
                    .Select(s => s.TypeName).ToArray();

                result.HasNoGrantedSbisType = result.SbisDocType.Count() !=
                                              GeneralDocumentTypeFactory.GetLynxType(
                                                   docTypes.Select(s => s.Id).ToArray(), FlowType.SbisFlow).Length;

                // Nomenclatures follow the same pattern, with See permission checked per
                // nomenclature id.
                var nomenclatures = new NomenclatureFactory().FetchNomenclatureList(new int[0]);
                result.NomenclatureIds = nomenclatures.Where(w =>
                    SecContext.Obj.IsGrantForNomenclature(NomenclaturePermissions.See, w.Id, 0, 0)).Select(s => s.Id).ToArray();
                result.HasNoGrantedNomencIds = nomenclatures.Count() != result.NomenclatureIds.Length;

                return result;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and rethrown, so nothing is cached.
                LogManager.GetCurrentClassLogger().Error(ex);
                throw;
            }
        }
    }

    public class GrantedEntity
    {
        public int[] SubjectIds { get; set; }
        public bool HasNoGrantedSubj { get; set; }

        public int[] GeneralDocTypeIds { get; set; }
        public bool HasNoGrantedGeneralIds { get; set; }

        public string[] DiadocDocType { get; set; }
        public bool HasNoGrantedDiadocType { get; set; }

        public string[] SbisDocType { get; set; }
        public bool HasNoGrantedSbisType { get; set; }

        public int[] NomenclatureIds { get; set; }
        public bool HasNoGrantedNomencIds { get; set; }
    }

    class Enumeration
    {
    }
}
