/*
 * Stores, fetches and removes docflow rows through a flow factory, and looks up an organization id
 * from tax identifiers. Before AddExternDocument saves a row, it searches the row's non-signature
 * files for a root report file. A match marks that file as root and replaces the row's Type with a
 * regulator label. Each method creates its own factory. Load runs the whole path on the sample
 * page embedded in ExternRowParse.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Interface;

namespace QuasaNex.Download.KonturExtern
{
    public class KonturExternDocument
    {
        public long AddExternDocument(ExternRow externRow)
        {
            // Both checks always run, so a list with files of both kinds gets a root mark in each,
            // while Type takes the label of the first check.
            bool fnsFile = TryParseFns(externRow.ExternFLowFiles);
            bool pfrFile = TryParsePfr(externRow.ExternFLowFiles);
            if (fnsFile)
                externRow.Type = "ФНС";
            else if (pfrFile)
                externRow.Type = "СФР";
            var factory = new KonturExternFlowFactory();
            // A row without a Guid is looked up with the empty Guid.
            var fromBd = GetExternDocument(externRow.Guid.GetValueOrDefault());
            return factory.SetFnsFlow(externRow);
        }
        public bool RemoveExternDocument(long docId)
        {
            var factory = new KonturExternFlowFactory();
            return factory.RemoveFnsFlow(docId);
        }
        public bool RemoveExternDocument(Guid docGuid)
        {
            var factory = new KonturExternFlowFactory();
            return factory.RemoveFnsFlow(docGuid);
        }

        public List<ExternRow> GetExternDocument(Guid docGuid = default(Guid))
        {
            var factory = new KonturExternFlowFactory();
            return factory.Fetch(docGuid);
        }

        static public int? GetMyOrganization(string inn, string kpp) // В GUID не переводить, т.к. сигалку будем вызывать через int
        {
              // Gives null when no master subject has the INN. With a non-empty KPP both values
              // must match, and among several matches the first in list order wins.
              return new SubjectFactory().GetMasterSubjectList().FirstOrDefault(f => f.Inn == inn && (string.IsNullOrEmpty(kpp) || f.Kpp == kpp))?.Id; // Если КПП пустой, то организация - ИП
        }

        private string[] externFormats = { "urn:docflow:fns534-report", "urn:document:pfr-report", "urn:document:stat-report", "urn:document:fss-report", "urn:document:sfr-report-report-document" };
        private bool TryParseFns(List<ExternFLowFileRow> externFLowFiles)
        {
            // Signature files are skipped. Only the first matching file is marked root; the loop
            // stops there, so later matches keep their Root value.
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
        private bool TryParsePfr(List<ExternFLowFileRow> externFLowFiles)
        {
            foreach (var file in externFLowFiles.Where(w => w.FileFormat != "signature"))
            {
                // Either of these two type URNs counts as a match.
                if (file.FileType == "urn:document:pfr-report" || file.FileType == "urn:document:sfr-report-report-document")
                {
                    file.Root = true;
                    return true;
                }
            }
            return false;
        }
        public void Load()
        {
            var document = new KonturExternDocument();
            document.AddExternDocument(new ExternRow { });

            var org = GetMyOrganization("", "");

            var externRows = ExternRowParse.ParseExternRows(ExternRowParse.json);
            foreach (var externRow in externRows)
            {
                // Every sample row is bound to the organization found for one fixed INN/KPP pair
                // before it is stored.
                externRow.OrganizationId = GetMyOrganization("7725088527", "772501001");
                AddExternDocument(externRow);
            }
                
            var allDocs = GetExternDocument();
        }
    }
}
