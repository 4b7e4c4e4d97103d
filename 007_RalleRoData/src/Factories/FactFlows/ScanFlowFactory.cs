/*
 * Stores and reads scanned document flows (ScanFlow records kept in the DocFlow set), building a
 * new database context inside each method. SetScanFlow saves the flow first so that its generated
 * id exists, then passes that id to CreateScanFlowMedia, which writes a Media row and an
 * InterMedia link to the flow. The reads copy entity fields back into ScanFlowRow objects and
 * parse the stored direction name back into ScanDocumentDirection. UpdateScanFlow builds a change
 * description from the change tracker before saving. RemoveScanFlow deletes the dependent rows,
 * and the CleanAll property decides whether its membership checks run.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Text;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Security;

namespace RalleRo.Data.Factories.FactFlows
{
    public class ScanFlowFactory : DbFactory
    {
        /// <summary>
        /// When true, RemoveScanFlow also deletes the ArchiveInterDoc links and skips both checks
        /// that would otherwise throw and block the delete.
        /// </summary>
        public bool CleanAll { get; set; }

        /// <summary>
        /// Returns the new flow id, or 0 when any exception is caught or the single media insert
        /// returns 0. Media is stored here only when ListMedia has exactly one item. With zero or
        /// several items, no media is written.
        /// </summary>
        public long SetScanFlow(ScanFlowRow row)
        {
            long id = 0;
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    // Ids of 0 become null for organization and counteragent. Direction is stored
                    // as the enum member name, so an undefined numeric value gives null. DocDate
                    // fills both DocFlowDate and DocDate.
                    var scanFlow = new ScanFlow
                    {
                        LoadDate = DateTime.Now,
                        LoadUserId = SecContext.Obj.CurrentUser.UserId,
                        Name = row.Name ?? string.Empty,
                        Note = row.Note ?? string.Empty,
                        CloseDate = row.SignDate,
                        Placement = row.Placement,
                        OrganiztionId = row.OrganizationId == 0 ? null : row.OrganizationId,
                        CounteragentId = row.CounteragentId == 0 ? null : row.CounteragentId,
                        Scheme = row.Scheme,
                        FlowType = 0,
                        DocFlowDate = row.DocDate,
                        ScanType = row.ScanType,
                        DocDate = row.DocDate,
                        DocNum = row.DocNum,
                        DocTypeGenId = row.DocTypeId,
                        Direction = Enum.GetName(typeof(ScanDocumentDirection), row.Direction),
                        Verification = row.Verification,
                        StorageDate = row.StorageDate,
                        DepartamentId = row.DepartamentId,
                        IsArchive = row.IsArchive,
                        StorageReason = row.StorageReason,
                        DocFunction = row.DocFunction,
                        UserId = row.UserId
                    };
                    db.DocFlow.Add(scanFlow);
                    // This save must come first so that scanFlow.Id holds the database-generated
                    // key before it is used as the media's link.
                    db.SaveChanges();

                    if (row.ListMedia.Count == 1)
                    {
                        var media = row.ListMedia.First();
                        // CreateScanFlowMedia opens its own context and returns 0 after a
                        // validation failure. The flow row saved above stays in place, but the
                        // method returns 0.
                        if (CreateScanFlowMedia(scanFlow.Id, media) == 0)
                        {
                            return id;
                        }
                    }
                    id = scanFlow.Id;
                }
            }
            catch (Exception e)
            {
                // The exception is logged with the organization and counteragent ids and is not
                // rethrown, so callers only see the returned 0.
                Logger.Error(e, $"Ido{row.OrganizationId} Idc{row.CounteragentId}");
            }
            return id;
        }

        /// <summary>
        /// Copies the row onto the stored ScanFlow. ScanType, LoadDate and LoadUserId are left
        /// unchanged. Returns false when no flow has that id, because nothing is then tracked or
        /// saved.
        /// </summary>
        public bool UpdateScanFlow(ScanFlowRow row, out string changeText)
        {
            using (var db = DbContextBuilder.Build())
            {
                var docFlow = db.DocFlow.OfType<ScanFlow>().FirstOrDefault(d => d.Id == row.Id);
                // This changes the caller's row object itself, so after the call a zero
                // counteragent reads as null there too.
                if (row.CounteragentId == 0) row.CounteragentId = null;
                if (docFlow != null)
                {
                    docFlow.Name = row.Name;
                    // A null or empty note is stored as an empty string. Name, unlike in
                    // SetScanFlow, is copied as is, including null.
                    docFlow.Note = string.IsNullOrEmpty(row.Note) ? string.Empty : row.Note;
                    docFlow.CloseDate = row.SignDate;
                    docFlow.Placement = row.Placement;
                    docFlow.OrganiztionId = row.OrganizationId == 0 ? null : row.OrganizationId;
                    docFlow.CounteragentId = row.CounteragentId == 0 ? null : row.CounteragentId;
                    docFlow.Scheme = row.Scheme;
                    docFlow.DocFlowDate = row.DocDate;
                    docFlow.DocNum = row.DocNum;
                    docFlow.DocDate = row.DocDate;
                    docFlow.DocTypeGenId = row.DocTypeId;
                    docFlow.Direction = Enum.GetName(typeof(ScanDocumentDirection), row.Direction);
                    docFlow.Verification = row.Verification;
                    docFlow.StorageDate = row.StorageDate;
                    docFlow.DepartamentId = row.DepartamentId;
                    docFlow.IsArchive = row.IsArchive;
                    docFlow.StorageReason = row.StorageReason;
                    docFlow.DocFunction = row.DocFunction;
                    docFlow.UserId = row.UserId;
                }
                // This must run before SaveChanges: once the save succeeds, the original values
                // are reset to the current ones and no difference would show.
                changeText = ChangeTrackerText(db.ChangeTracker.Entries());
                return db.SaveChanges() != 0;
            }
        }

        /// <summary>
        /// When no flow matches, an empty ScanFlowRow with default values is returned rather than
        /// null. A stored direction name that is not a member of the enum makes Enum.Parse throw.
        /// </summary>
        public ScanFlowRow GetScanFlow(long id)
        {
            var scan = new ScanFlowRow();
            using (var db = DbContextBuilder.Build())
            {
                var doc = db.DocFlow.OfType<ScanFlow>().FirstOrDefault(w => w.Id == id);
                if (doc != null)
                {
                    scan.Name = doc.Name;
                    scan.Note = doc.Note ?? string.Empty;
                    scan.SignDate = doc.CloseDate;
                    scan.Id = doc.Id;
                    scan.Placement = doc.Placement;
                    scan.OrganizationId = doc.OrganiztionId;
                    scan.CounteragentId = doc.CounteragentId;
                    scan.Scheme = doc.Scheme;
                    scan.ScanType = doc.ScanType;
                    scan.DocNum = doc.DocNum;
                    scan.DocDate = doc.DocDate;
                    scan.DocTypeId = doc.DocTypeGenId;
                    scan.Direction = (ScanDocumentDirection)Enum.Parse(typeof(ScanDocumentDirection), doc.Direction ?? "None");
                    scan.IsArchive = doc.IsArchive;
                    scan.StorageReason = doc.StorageReason;
                    scan.Verification = doc.Verification;
                    scan.StorageDate = doc.StorageDate;
                    scan.DepartamentId = doc.DepartamentId;
                    scan.DocFunction = doc.DocFunction;
                    scan.UserId = doc.UserId;
                    scan.StorageDate = doc.StorageDate;
                    // LoadDate is nullable in the entity. Value throws InvalidOperationException
                    // when it is null.
                    scan.LoadDate = doc.LoadDate.Value;
                    scan.LoadUserId = doc.LoadUserId;
                }
            }
            return scan;
        }

        /// <summary>
        /// Returns true only if the final flow delete saved at least one row. Any exception,
        /// including a missing id (doc is null at the archive call), is logged and gives false.
        /// </summary>
        public bool RemoveScanFlow(long scanflowId)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var doc = db.DocFlow.OfType<ScanFlow>().FirstOrDefault(d => d.Id == scanflowId);
                    // These queries are deferred. The media query still finds its rows at
                    // RemoveRange time because the link deletions are not saved until the flow is
                    // removed.
                    var inters = db.InterMedia.Where(w => w.DocFlowId == scanflowId);
                    var medias = db.Media.Where(w => inters.Select(s => s.MediaId).Contains(w.Id));
                    var steps = db.NomenclatureStory.Where(w => w.DocFlowId == scanflowId);
                    var metadocs = db.DocFlowMetadata.Where(w => w.FlowDocId == scanflowId);

                    db.TagRelDocument.RemoveRange(db.TagRelDocument.Where(t => t.DocFlowId == scanflowId));
                    db.DocFlowMetadata.RemoveRange(metadocs);
                    db.InterMedia.RemoveRange(inters);
                    db.Media.RemoveRange(medias);
                    db.NomenclatureStory.RemoveRange(steps);
                    db.DocflowCertificate.RemoveRange(db.DocflowCertificate.Where(w => w.DocflowId == scanflowId));
                    db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel.Where(w => w.DocFlowId == scanflowId));
                    // The archive cleanup receives this open context instead of building its own.
                    new CryptoProArchFactory().DeleteCpArchiveDoc(db, doc.Id);

                    if (CleanAll)
                    {
                        var arcinters = db.ArchiveInterDoc.Where(w => w.DocFlowId == scanflowId);
                        db.ArchiveInterDoc.RemoveRange(arcinters);
                    }
                    else
                    {
                        // Both checks run after the RemoveRange calls but before any save. A throw
                        // here discards all pending deletions together with the context, so
                        // nothing is removed.
                        var packageEx = SchemeFactory.GetDocumentIds().Any(a => a == scanflowId);
                        if (packageEx) throw new Exception($"Документ {doc.Name} включен в состав одного или нескольких потрфелей");

                        var arcinter = db.ArchiveInterDoc.Any(a=>a.DocFlowId == scanflowId);
                        if (arcinter) throw new Exception($"Документ {doc.Name} включен в акт удаления документов, не подлежащих хранению");
                    }
                    db.DocFlow.Remove(doc);
                    // The result counts rows from this first save only. The metadata cleanup that
                    // follows does not affect the return value.
                    var result = db.SaveChanges() > 0;
                    // A second pass removes any metadata rows still present for this id after the
                    // first save.
                    var metadoccs = db.DocFlowMetadata.Where(w => w.FlowDocId == scanflowId);
                    db.DocFlowMetadata.RemoveRange(metadoccs);
                    db.SaveChanges();
                    return result;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Loads the flows whose ids appear in the array. Results follow database order, not the
        /// order of ids. Unknown ids are simply absent.
        /// </summary>
        public ScanFlowList GetScanFlow(long[] ids)
        {
            var scrt = new ScanFlowList();
            using (var db = DbContextBuilder.Build())
            {
                // The Include calls eager-load the sender, receiver, department and document type.
                // This lets the loop read these navigation properties without a lazy query per
                // row.
                var docs = db.DocFlow.OfType<ScanFlow>().Where(w => ids.Any(a => a == w.Id))
                    .Include(i => i.Subjects)
                    .Include(i => i.Subjects1)
                    .Include(i => i.DepartmentGeneral)
                    .Include(i => i.DocTypesGeneral);

                foreach (var doc in docs)
                {
                    // Reciever is built only when a counteragent id is set. FileName keeps the
                    // text after the last backslash of the first media file, e.g.
                    // "C:\scans\act.pdf" gives "act.pdf".
                    scrt.Add(new ScanFlowRow
                    {
                        SignDate = doc.CloseDate,
                        Id = doc.Id,
                        Name = doc.Name,
                        Note = doc.Note,
                        Placement = doc.Placement,
                        OrganizationId = doc.OrganiztionId,
                        Scheme = doc.Scheme,
                        ScanType = doc.ScanType,
                        DocNum = doc.DocNum,
                        DocDate = doc.DocDate,
                        DocTypeId = doc.DocTypeGenId,
                        DocTypeName = doc.DocTypesGeneral.Name,
                        Direction = (ScanDocumentDirection)Enum.Parse(typeof(ScanDocumentDirection), doc.Direction ?? "None"),
                        Verification = doc.Verification,
                        StorageDate = doc.StorageDate,
                        LoadDate = doc.LoadDate.Value,
                        DepartamentId = doc.DepartamentId,
                        DocFunction = doc.DocFunction,
                        DepartamentName = doc.DepartmentGeneral?.Name,
                        Sender = new DocInfo.Org { Name = doc.Subjects.Short_Name, Inn = doc.Subjects.Inn, Kpp = doc.Subjects.Kpp },
                        Reciever = doc.CounteragentId != null ? new DocInfo.Org { Name = doc.Subjects1.Short_Name, Inn = doc.Subjects1.Inn, Kpp = doc.Subjects1.Kpp } : null,
                        FileName = new MediaFactory().GetMedia(doc.Id, true).FirstOrDefault()?.FileName.Split('\\').LastOrDefault()
                    });
                }
            }
            return scrt;
        }

        /// <summary>
        /// As in the single-record read, a null direction is read as "None".
        /// </summary>
        public List<ScanFlowRow> FetchScanFlowList()
        {            
            // Unlike the id-based read, this does not fill counteragent, load date, sender,
            // receiver or names. FileCount is the number of InterMedia links of each flow.
            var scrt = new ScanFlowList();
            using (var db = DbContextBuilder.Build())
            {
                // The link count is computed inside the same query as a subquery. The second
                // Select passes the pair through unchanged, and ToList runs everything before the
                // context is disposed.
                var qscrt = db.DocFlow.OfType<ScanFlow>()
                    .Select(d => new { d, inter = db.InterMedia.Where(i => i.DocFlowId == d.Id).Select(i => i.Id).Count() } )
                    .Select(t => new { t.d, t.inter})
                    .ToList();

                foreach (var doc in qscrt)
                {
                    scrt.Add(new ScanFlowRow
                    {
                        SignDate = doc.d.CloseDate,
                        Id = doc.d.Id,
                        Name = doc.d.Name,
                        Note = doc.d.Note,
                        FileCount = doc.inter,                        
                        Placement = doc.d.Placement,
                        OrganizationId = doc.d.OrganiztionId,                        
                        Scheme = doc.d.Scheme,
                        ScanType = doc.d.ScanType,
                        DocNum = doc.d.DocNum,
                        DocDate = doc.d.DocDate,
                        DocTypeId = doc.d.DocTypeGenId,                        
                        Direction = (ScanDocumentDirection)Enum.Parse(typeof(ScanDocumentDirection), doc.d.Direction ?? "None"),
                        Verification = doc.d.Verification,
                        StorageDate = doc.d.StorageDate,
                        DepartamentId = doc.d.DepartamentId,
                        DocFunction = doc.d.DocFunction,                        
                    });
                }
            }
            return scrt;
        }
        
        /// <summary>
        /// Joins the flow's media to their links and keeps only media marked DocRoot that have
        /// non-empty InnerText. The texts are concatenated in unspecified order.
        /// </summary>
        public string GetDocumentInnerText(long id)
        {
            var innerText = string.Empty;
            using (var db = DbContextBuilder.Build())
            {
                foreach(var txt in db.Media.Join(db.InterMedia, 
                    media => media.Id, 
                    inter=> inter.MediaId,
                    (media, inter) => new {media, inter})
                    .Where(x=>x.inter.DocFlowId==id && !string.IsNullOrEmpty(x.media.InnerText) && x.media.DocRoot==true)
                    .Select(x=>x.media.InnerText))
                {
                    // Each text is followed by a space, so "abc" and "def" give "abc def " with a
                    // trailing space. With no match the result is an empty string.
                    innerText += $"{txt} ";
                }
            }

            return (innerText);
        }

        /// <summary>
        /// Returns the new media id, or 0 when entity validation fails (the errors are logged). Any
        /// other exception is rethrown to the caller.
        /// </summary>
        public long CreateScanFlowMedia(long scanFlowId, MediaRow row)
        {
            var key = 0L;
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    //1 добавили файл в базу
                    var media = new Media
                    {
                        guides = Guid.NewGuid(),
                        FileName = row.FileName,
                        contentType = row.ContentType,
                        stream = row.Stream,
                        InnerText = row.InnerText ?? string.Empty,
                        DocRoot = row.DocRoot
                    };
                    // 2 добавили промежуточную сущность
                    var medItem = db.Media.Add(media);
                    // The link references the Media object rather than its id, because the id does
                    // not exist until the save. One SaveChanges then inserts both rows, and the
                    // key is fixed up on the link.
                    var interMedia = new InterMedia
                    {
                        Media = medItem,
                        DocFlowId = scanFlowId
                    };
                    db.InterMedia.Add(interMedia);
                    // The key is taken only when the save reports written rows. Otherwise 0 is
                    // returned.
                    if (db.SaveChanges() > 0)
                        key = media.Id;
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                Logger.Error(EntityValidationErrorsHandler(dbEx));
            }
            catch (Exception)
            {
                throw;
            }
            return key;
        }

        /// <summary>
        /// Returns the ids of all media linked to the flow, or an empty array when there are none.
        /// </summary>
        public long[] GetScanFlowMediaId(int scanflowId)
        {
            using (var db = DbContextBuilder.Build())
            {
                var ids = db.InterMedia.Where(c => c.DocFlowId == scanflowId).Select(s => s.MediaId).ToArray();
                return ids;
            }
        }


        /// <summary>
        /// Works on any DocFlow, not only ScanFlow. Returns false when no record has the id,
        /// because nothing is then saved.
        /// </summary>
        public bool SetDossierScheme(long dossierId, string scheme)
        {
            using (var db = DbContextBuilder.Build())
            {
                var dossier = db.DocFlow.FirstOrDefault(f => f.Id == dossierId);
                if (dossier != null)
                {
                    dossier.Scheme = scheme;
                }
                return (db.SaveChanges() > 0);
            }
        }

        /// <summary>
        /// Reads the Scheme of the DocFlow record with the given id.
        /// </summary>
        public string GetDossierScheme(int dossierId, string scheme)
        {

            using (var db = DbContextBuilder.Build())
            {
                var docflow = db.DocFlow.FirstOrDefault(f => f.Id == dossierId);


                return docflow.Scheme;
            }
        }

        /// <summary>
        /// For each tracked entry, compares seven named properties and appends a Russian-labelled
        /// "from (old) to (new); " fragment for every one that differs. For example, DocNum
        /// changing from 12 to 15 yields one fragment. object.Equals treats null against null as
        /// unchanged. Every entry must have all seven properties. In UpdateScanFlow only the loaded
        /// ScanFlow is tracked, so this holds there.
        /// </summary>
        private string ChangeTrackerText(IEnumerable<System.Data.Entity.Infrastructure.DbEntityEntry> entityEntry)
        {
            var builder = new StringBuilder();
            foreach (var entry in entityEntry)
            {
                if (!object.Equals(entry.OriginalValues["DocNum"], entry.CurrentValues["DocNum"]))
                    builder.Append($"Номер c ({ entry.OriginalValues["DocNum"]}) на ({ entry.CurrentValues["DocNum"]}); ");
                if (!object.Equals(entry.OriginalValues["DocDate"], entry.CurrentValues["DocDate"]))
                    builder.Append($"Дата c ({ entry.OriginalValues["DocDate"]}) на ({ entry.CurrentValues["DocDate"]}); ");
                if (!object.Equals(entry.OriginalValues["Name"], entry.CurrentValues["Name"]))
                    builder.Append($"Наименование c ({ entry.OriginalValues["Name"]}) на ({ entry.CurrentValues["Name"]}); ");
                if (!object.Equals(entry.OriginalValues["CounteragentId"], entry.CurrentValues["CounteragentId"]))
                    builder.Append($"ID контрагента c ({ entry.OriginalValues["CounteragentId"]}) на ({ entry.CurrentValues["CounteragentId"]}); ");                    
                if (!object.Equals(entry.OriginalValues["DocTypeGenId"], entry.CurrentValues["DocTypeGenId"]))
                    builder.Append($"ID типа документа c ({ entry.OriginalValues["DocTypeGenId"]}) на ({ entry.CurrentValues["DocTypeGenId"]}); ");
                if (!object.Equals(entry.OriginalValues["DepartamentId"], entry.CurrentValues["DepartamentId"]))
                    builder.Append($"ID подразделения c ({ entry.OriginalValues["DepartamentId"]}) на ({ entry.CurrentValues["DepartamentId"]}); ");                
                if (!object.Equals(entry.OriginalValues["Direction"], entry.CurrentValues["Direction"]))
                    builder.Append($"Направление обмена c ({ entry.OriginalValues["Direction"]}) на ({ entry.CurrentValues["Direction"]}); ");
            }
            return builder.ToString();
        }
    }
}
