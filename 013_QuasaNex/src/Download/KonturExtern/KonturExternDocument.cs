/*
 * Stores report docflows as flow rows. AddExternDocument finds the report file among a row's
 * attached files by its type. It fills the counterparty, general document type and form code from
 * lookup tables and the report XML, marks that file as root and saves the row through the flow
 * factory. Removal and fetch pass straight to the same factory. GetMyOrganization finds the
 * caller's own master subject by INN and KPP. Load parses an embedded JSON page of docflows with
 * ExternRowParse, assigns the organization to each row, stores every row through AddExternDocument
 * and then reads the stored list back.
 */
using Newtonsoft.Json;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Helpers.KonturExternDictionary;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuasaNex.Download.KonturExtern
{
    public class KonturExternDocument
    {
        /// <summary>
        /// File types treated as the main report of a docflow. Only files of these types can be
        /// chosen as root by AddExternDocument.
        /// </summary>
        readonly string[] externFormats = { "urn:document:fns534-report", "urn:document:pfr-report",
        "urn:document:stat-report","urn:document:fss-report","urn:document:sfr-report-report-document"};
        public KonturExternDocument()
        {
        }
        public long AddExternDocument(ExternRow externRow)
        {
            
            // Only the first file whose type is a report format is considered. If there is none,
            // or the dictionary has no entry for its type, the row is saved without counterparty,
            // document type or form code.
            var rootFile = externRow.ExternFLowFiles.FirstOrDefault(f => externFormats.Any(a => a == f.FileType));
            if (rootFile != null && KonturExternTypesDictionary.Documents.TryGetValue(rootFile.FileType, out List<KonturExternTypes> types))
            {
                // The upper-cased authority of the first listed type drives both lookups. It is
                // matched against subject names, with ФНС widened to ФНС РФ, and against document
                // type aliases as it stands. Example: ФНС looks up the subject named ФНС РФ but
                // the type aliased ФНС.
                var orgUrl = types.FirstOrDefault().Authority.ToUpper();
                var orgName = orgUrl == "ФНС" ? "ФНС РФ" : orgUrl;
                // CounteragentId and DocTypeGenId become null when no match is found, rather than
                // failing.
                externRow.CounteragentId = (new RalleRo.Data.Factories.Subject.SubjectFactory().GetSubjectRowByName(orgName))?.Id;

                var type = new RalleRo.Data.Factories.DocumentTypes.GeneralDocumentTypeFactory().FetchGeneralDocTypeList().FirstOrDefault(f => f.Alias == orgUrl);
                externRow.DocTypeGenId = type?.Id;
                // Knd and Type are set only when a non-signature report file is found, and that
                // call also flags the file as root. A report-format file whose FileFormat is
                // signature is skipped there.
                if (TryParceAuthority(externRow.ExternFLowFiles, out string knd))
                {
                    externRow.Knd = knd;
                    externRow.Type = orgUrl;
                }
            }
            var factory = new RalleRo.Data.Factories.FactFlows.KonturExternFlowFactory();
            // The row is saved whether or not the lookups above ran, and the factory's id is
            // returned.
            return factory.SetFnsFlow(externRow);
        }
        public bool RemoveExternDocument(long docId)
        {
            var factory = new RalleRo.Data.Factories.FactFlows.KonturExternFlowFactory();
            return factory.RemoveFnsFlow(docId);
        }
        /// <summary>
        /// Removes by docflow Guid instead of numeric id. The result is the factory's success flag.
        /// </summary>
        public bool RemoveExternDocument(System.Guid docGuid)
        {
            var factory = new RalleRo.Data.Factories.FactFlows.KonturExternFlowFactory();
            return factory.RemoveFnsFlow(docGuid);
        }
        /// <summary>
        /// Called with no argument, the Guid is Guid.Empty, which goes to Fetch unchanged.
        /// </summary>
        public List<ExternRow> GetExternDocument(System.Guid docGuid=default)
        {
            var factory = new RalleRo.Data.Factories.FactFlows.KonturExternFlowFactory();
            return factory.Fetch(docGuid);
        }
        /// <summary>
        /// Picks the first master subject with this INN whose KPP matches. A null or empty kpp
        /// matches any KPP, so for an INN with several master subjects the first one listed wins.
        /// Returns null when none match.
        /// </summary>
        public static int? GetMyOrganization(string inn, string kpp)=>
            new RalleRo.Data.Factories.Subject.SubjectFactory().
            GetMasterSubjectList().FirstOrDefault(f => f.Inn == inn && (string.IsNullOrEmpty(kpp)||f.Kpp == kpp))?.Id;
        /// <summary>
        /// Stops at the first non-signature file of a report format. It reads the form code from
        /// that file's KND attribute, flags the file as root and returns true. When it returns
        /// false, knd stays null and no file is flagged.
        /// </summary>
        private bool TryParceAuthority(List<ExternFLowFileRow> externFLowFiles,out string knd)
        {
            knd =null ;
            foreach (var file in externFLowFiles.Where(w => w.FileFormat!="signature"))
            {
                if (externFormats.Contains(file.FileType))
                {
                    knd = XmlExtract.GetKndXmlAttribute(file.Blob);
                    file.Root = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same scan limited to the fns534 report type. It flags the root but reads no form code.
        /// </summary>
        private bool TryParseFns(List<ExternFLowFileRow> externFLowFiles)
        {
            foreach (var file in externFLowFiles.Where(w => w.FileFormat != "signature"))
            {
                if (file.FileType == "urn:document:fns534-report")
                {
                    file.Root = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Accepts either the pfr report type or the sfr report document type as root.
        /// </summary>
        private bool TryParsePfr(List<ExternFLowFileRow> externFLowFiles)
        {
            foreach (var file in externFLowFiles.Where(w => w.FileFormat != "signature"))
            {
                if (file.FileType == "urn:document:pfr-report" || file.FileType == "urn:document:sfr-report-report-document")
                {
                    file.Root = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the store path first on an empty ExternRow with a lookup on empty INN and KPP. It
        /// then runs it on every row parsed from the embedded page.
        /// </summary>
        public void Load()
        {
            KonturExternDocument kon = new KonturExternDocument();

            kon.AddExternDocument(new ExternRow());
            GetMyOrganization("", "");
            var content = "{\r\n  \"skip\": 0,\r\n  \"take\": 100,\r\n  \"total-count\": 2293,\r\n  \"docflows-page-item\": [\r\n    {\r\n      \"id\": \"e7c6b56c-a611-415f-8793-91d61ab98f9b\",\r\n      \"abonent-id\": \"82567ac3-953a-46ee-ae1b-9dcfee6997f0\",\r\n      \"extern-user-id\": \"3771ab72-4d45-464a-ae9f-a229778b4ee6\",\r\n      \"organization-id\": \"1904b74c-6eeb-48cc-bcdd-748c592fcfc9\",\r\n      \"description\": {\r\n        \"form-version\": {\r\n          \"knd\": \"1151001\",\r\n          \"version\": \"101020\",\r\n          \"form-fullname\": \"Налоговая декларация по налогу на добавленную стоимость\",\r\n          \"form-shortname\": \"НДС\"\r\n        },\r\n        \"recipient\": \"0087\",\r\n        \"final-recipient\": \"0087\",\r\n        \"correction-number\": 0,\r\n        \"period-begin\": \"2026-01-01T00:00:00.0000000\",\r\n        \"period-end\": \"2026-03-31T00:00:00.0000000\",\r\n        \"period-code\": \"21\",\r\n        \"payer-inn\": \"7725088527-772501001\",\r\n        \"original-draft-id\": \"8ea36114-3a2b-40e9-ab7b-7045fd61adcb\"\r\n      },\r\n      \"type\": \"urn:docflow:fns534-report\",\r\n      \"status\": \"urn:docflow-common-status:finished\",\r\n      \"success-state\": \"urn:docflow-state:successful\",\r\n      \"links\": [\r\n        {\r\n          \"rel\": \"self\",\r\n          \"href\": \"https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/docflows/e7c6b56c-a611-415f-8793-91d61ab98f9b\"\r\n        },\r\n        {\r\n    \"rel\": \"organization\",\r\n          \"href\": \"https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/organizations/1904b74c-6eeb-48cc-bcdd-748c592fcfc9\"\r\n        },\r\n        {\r\n    \"rel\": \"web-docflow\",\r\n          \"href\": \"https://setter.testkontur.ru?forward_to_rel=%2F%23%2Ffns%2FdocflowList%2Freports%2Fout%3FdcType%3DFnsReport%26dcKey%3Dw3pWgjqV7kauG53P7mmX8Ey3BBnrbsxIvN10jFkvz8lyq3E3RU1KRq6foil3i07mbLXG5xGmX0GHk5HWGrmPmw%253d%253d\"\r\n        }\r\n      ],\r\n      \"send-date\": \"2026-10-21T08:21:41.7336046\",\r\n      \"last-change-date\": \"2026-10-21T05:22:19.1580857Z\"\r\n    },\r\n    {\r\n    \"id\": \"fa5f41fa-cb2e-49c2-9871-f684976cff5f\",\r\n      \"abonent-id\": \"82567ac3-953a-46ee-ae1b-9dcfee6997f0\",\r\n      \"extern-user-id\": \"3771ab72-4d45-464a-ae9f-a229778b4ee6\",\r\n      \"organization-id\": \"1904b74c-6eeb-48cc-bcdd-748c592fcfc9\",\r\n      \"description\": {\r\n        \"form-version\": {\r\n            \"version\": \"3000103\",\r\n          \"form-fullname\": \"Сведения для ведения индивидуального (персонифицированного) учета и сведения о начисленных страховых взносах на обязательное социальное страхование от несчастных случаев на производстве и профессиональных заболеваний (ЕФС-1)\",\r\n          \"form-shortname\": \"ЕФС-1\"\r\n        },\r\n        \"recipient\": \"555-555\",\r\n        \"registration-number\": \"1003483029\",\r\n        \"payer-inn\": \"7725088527\",\r\n        \"final-recipient\": \"555-555\",\r\n        \"sender-certificate-thumbprint\": \"fd1db6f72a7a2a6205a99271a4cdd5ff97850efd\",\r\n        \"section-infos\": [\r\n          {\r\n            \"form-version\": {\r\n                \"version\": \"3000703\",\r\n              \"form-fullname\": \"Сведения о начисленных страховых взносах на обязательное социальное страхование от несчастных случаев на производстве и профессиональных заболеваний\",\r\n              \"form-shortname\": \"4-ФСС\"\r\n            },\r\n            \"correction-number\": 0,\r\n            \"period-begin\": \"2026-01-01T00:00:00.0000000\",\r\n            \"period-end\": \"2026-03-31T00:00:00.0000000\"\r\n          }\r\n        ],\r\n        \"original-draft-id\": \"7ff38da2-f342-465e-95e7-ae0ff590bfc1\"\r\n      },\r\n      \"type\": \"urn:docflow:sfr-report\",\r\n      \"status\": \"urn:docflow-common-status:finished\",\r\n      \"success-state\": \"urn:docflow-state:successful\",\r\n      \"links\": [\r\n        {\r\n        \"rel\": \"self\",\r\n          \"href\": \"https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/docflows/fa5f41fa-cb2e-49c2-9871-f684976cff5f\"\r\n        },\r\n        {\r\n        \"rel\": \"organization\",\r\n          \"href\": \"https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/organizations/1904b74c-6eeb-48cc-bcdd-748c592fcfc9\"\r\n        },\r\n        {\r\n        \"rel\": \"web-docflow\",\r\n          \"href\": \"https://setter.testkontur.ru?forward_to_rel=%2F%23%2Fsfr%2FdocflowList%2Freports%2Fout%3FdcType%3DSfrReport%26dcKey%3Dw3pWgjqV7kauG53P7mmX8Ey3BBnrbsxIvN10jFkvz8lyq3E3RU1KRq6foil3i07m%252bkFf%252bi7LwkmYcfaEl2z%252fXw%253d%253d\"\r\n        }\r\n      ],\r\n      \"send-date\": \"2026-10-20T14:12:04.2346207\",\r\n      \"last-change-date\": \"2026-10-20T11:12:17.1030079Z\"\r\n    }]}";

            // Each parsed row gets the id of the master subject matching the INN and KPP given
            // here, or null when there is none, before it is stored.
            foreach (var externRow in ExternRowParse.ParseExternRows(content))
            {
                externRow.OrganizationId = GetMyOrganization("7725088527", "772501001");
                AddExternDocument(externRow);
            }
           

            // Reads the stored rows back through GetExternDocument with Guid.Empty.
            var externDocList=GetExternDocument();
            
        }
    }
}
