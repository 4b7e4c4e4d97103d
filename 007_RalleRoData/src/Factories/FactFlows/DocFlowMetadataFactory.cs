/*
 * Stores, looks up, reads and deletes key/value metadata rows attached to document flows, opening
 * a new database context for each call. Writes and deletes save once and return true only when at
 * least one row changed. Reads add a readable label from AliasDictionary. For signature validity
 * dates, the label also gets the name of the media file whose id is kept in AdditionalAlias.
 */
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;

namespace RalleRo.Data.Factories.FactFlows
{
    public class DocFlowMetadataFactory
    {
        /// <summary>
        /// Maps stored Alias values to display labels. FetchDocMetadata matches keys exactly, so an
        /// alias missing here gives a null label. The entry with the empty key is used only for
        /// rows whose Alias is an empty string.
        /// </summary>
        public static Dictionary<string, string> AliasDictionary = new Dictionary<string, string>
        {
            {"Sha256Hash", "Хэш Sha256 для документа"},
            {"FileName", "Имя файла"},
            {"SberCorusId", "Идентификатор документа в ЭДО СбербанкКорус"},
            {"DocStorageDate", "Дата окончания срока хранения документа"},
            {"SignValidDate", "Дата окончания срока действия подписи"},
            {"", "Неизвестный псевдоним"}
        };

        /// <summary>
        /// Queues every row and saves them all in one SaveChanges call. The Id and DisplayAlias of
        /// the input rows are ignored. An empty list saves nothing and returns false.
        /// </summary>
        public bool SetDocValues(List<DocFlowMetadataRow> rows)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                foreach (var items in rows)
                {
                    ctx.DocFlowMetadata.Add(new DocFlowMetadata
                    {
                        FlowDocId = items.FlowDocId,
                        Alias = items.Alias,
                        Value = items.Value,
                        AdditionalAlias = items.AdditionalAlias
                    });
                }
                return ctx.SaveChanges() > 0;
            }
        }

        public bool IsExistsDocumentHash(string value)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                // Matches the hash across all documents, not within one flow, so it tells whether
                // any stored document already carries this hash value.
                return ctx.DocFlowMetadata.Any(p => p.Alias == "Sha256Hash" && p.Value == value);
            }
        }

        public List<DocFlowMetadataRow> FetchDocMetadata(long docId)
        {
            var lst = new List<DocFlowMetadataRow>();
            using (var ctx = DbContextBuilder.Build())
            {
                foreach (var items in ctx.DocFlowMetadata.Where(w => w.FlowDocId == docId))
                {
                    // The label lookup scans the dictionary for each row. An unknown alias yields
                    // the default pair, so DisplayAlias is null.
                    lst.Add(new DocFlowMetadataRow
                    {
                        Id = items.Id,
                        FlowDocId = items.FlowDocId,
                        Alias = items.Alias,
                        AdditionalAlias = items.AdditionalAlias,
                        Value = items.Value,
                        DisplayAlias = AliasDictionary.FirstOrDefault(f => f.Key == items.Alias).Value
                    });

                }
                lst.ForEach(f =>
                {
                    if (f.Alias == "SignValidDate")
                    {
                        // A non-numeric AdditionalAlias leaves dg at 0, and the media lookup is
                        // then made with id 0.
                        long.TryParse(f.AdditionalAlias, out long dg);
                        // One media query runs per SignValidDate row. For example, a matching file
                        // named a.pdf turns the label into the dictionary text followed by ":
                        // a.pdf".
                        var dt = new MediaFactory().FetchMediaList(new[] {dg}).FirstOrDefault();
                        // When no media matches the parsed id, the label ends with an empty name.
                        f.DisplayAlias = f.DisplayAlias + ": " + dt?.DisplayFileName;
                    }
                });
                return lst;
            }
        }

        public bool RemoveDocMetadata(long docId, string alias = null)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                // A null alias drops the alias test, so every metadata row of the document is
                // removed. Otherwise only rows with exactly that alias are removed.
                var mt = ctx.DocFlowMetadata.Where(w => w.FlowDocId == docId && (alias == null || w.Alias == alias));
                ctx.DocFlowMetadata.RemoveRange(mt);
                // Returns false when no row matched, since nothing was deleted.
                return ctx.SaveChanges() > 0;

            }
        }
    }
}
