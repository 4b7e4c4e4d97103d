/*
 * Holds the parsed meta file: the flow id, a description date and the list of documents with their
 * codes and paths. The first document alone supplies the container's transaction code and the
 * flow's reglament code, and decides whether the container counts as a main document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalleRo.Data;
using RENBERIO.QuasaNex.Taxcom.Engine.Parsers;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Infos
{
    public class InfoMeta : Info
    {
        public static InfoMeta InfoMetaFromFile(string metaFile)
        {
            var infoMeta = new InfoMeta();
            infoMeta.loadFromFile(metaFile);
            return infoMeta;
        }

        public static InfoMeta InfoMetaFromStream(Stream stream)
        {
            var infoMeta = new InfoMeta();
            infoMeta.loadFromStream(stream);
            return infoMeta;
        }
        
        public string DocFlowId;
        public System.DateTime? DescriptionDate;

        public readonly IList<metaDocument> Documents;

        public InfoMeta()
        {
            Documents = new List<metaDocument>();
        }

        public void addDocument(metaDocument doc)
        {
            Documents.Add(doc);
        }

        protected override parserXml getParser(Stream stream)
        {
            return new parserMeta(this, stream);
        }

        public void toTaxComContainer(TaxComContainer container)
        {
            // An empty document list gives empty codes here, while isMainDocument has no such
            // check.
            container.TransactionCode = (Documents.Any()) ? Documents.First().TransactionCode : string.Empty;
        }

        public void toTaxComFlow(TaxComDocFlow flow)
        {
            flow.TaxCom_DocFlowId = DocFlowId;
            flow.ReglamentCode = (Documents.Any()) ? Documents.First().ReglamentCode : string.Empty;
        }

        public bool isMainDocument()
        {
            // Throws if no documents were parsed; otherwise the first document's transaction code
            // is looked up in the list of main-document codes.
            var md = Documents.First();
            return Constants.taxComTransactionCodesMainDoc.Contains(md.TransactionCode);
        }
    }

    public class metaDocument
    {
        public string TransactionCode;
        public string ReglamentCode;

        public string MainImagePath;
        public string MainImageSignaturePath;

        public string ExternalCardPath;
    }
}
