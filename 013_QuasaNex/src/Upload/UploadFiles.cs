/*
 * Exports one stored document, or a set of media files, from the data layer into a folder on disk,
 * either as loose files or as a single zip archive. The document export fetches the document's
 * media rows, can append a generated XML metadata file (DCInfo.b2l) and CAdES archive signatures,
 * renames duplicate display names, and then writes everything out. The two export methods share
 * BeautifyNames to turn a caller-supplied folder name into a unique directory under DirectoryPath.
 * The metadata comes either from the Diadoc API, when an auth token is available, or from stored
 * flow rows. Each export records the target directory in CreatedFolder and writes a user-activity
 * log entry.
 */
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Extensions;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using QuasaNex.UserActivity.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace QuasaNex.Upload
{
    /// <summary>
    /// Holds the export options fixed at construction; the two UploadDocument overloads read them
    /// and set CreatedFolder, so one instance can be reused for several exports.
    /// </summary>
    public class UploadFiles
    {
        internal readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The flags are copied into read-only properties; mediaFilter is passed to the media query
        /// and is also checked for NoDclinfo to suppress the metadata file.
        /// </summary>
        public UploadFiles(string directoryPath, MediaFilter mediaFilter = MediaFilter.None, bool fullMetadata = false, bool zip = false, bool checkBoxNativeSign = false)
        {
            DirectoryPath = directoryPath;
            MediaFilter = mediaFilter;
            FullMetadata = fullMetadata;
            CreateAsZip = zip;
            CheckBoxNativeSign = checkBoxNativeSign;
        }

        string DirectoryPath { get; }

        public MediaFilter MediaFilter { get; }

        public bool FullMetadata { get; }

        public bool CreateAsZip { get; }

        public bool CheckBoxNativeSign { get; }

        /// <summary>
        /// Set by each export to the directory it wrote into; it can name a directory that was
        /// removed afterwards because it ended up empty.
        /// </summary>
        public string CreatedFolder { get; private set; }

        /// <summary>
        /// Returns the number of files written in loose-file mode, or 1/0 for success or failure in
        /// zip mode; 0 is also returned when no media exist or the folder cannot be created.
        /// </summary>
        public int UploadDocument(long docId, string folder = null, string depFolderName = null, bool hasRichedData = false)
        {
            MediaList media = new MediaFactory().FetchMediaList(docId, MediaFilter);

            // A null list and an empty list are both treated as "document not found".
            if (media == null || media?.Count == 0)
            {
                _logger.Info("Не найден документ с Id " + docId);
                return 0;
            }

            // The brief data supplies the flow type, which chooses both the metadata builder and
            // the zip name encoding.
            var doc = new DocFlowFactory().GetDocumentBriefData(new[] {docId}).FirstOrDefault();

            if (!MediaFilter.HasFlag(MediaFilter.NoDclinfo))
            {
                MediaRow metadataRow = null;

                // Only ScanFlow documents get the API-based metadata and only Scan documents get
                // the scan metadata; any other flow type gets no DCInfo.b2l, and a builder that
                // fails returns null, so nothing is added.
                if (doc.Flowtype == FlowType.ScanFlow)
                    metadataRow = MakeDCInfob2l(docId);
                else if (doc.Flowtype == FlowType.Scan)
                    metadataRow = MakeScanDCInfob2l(docId);

                if (metadataRow != null)
                    media.Add(metadataRow);
            }


            string realFolderName = string.Empty;
            // With no folder, files go straight into DirectoryPath; otherwise BeautifyNames builds
            // a cleaned and, if needed, timestamp-suffixed subdirectory.
            if (string.IsNullOrEmpty(folder))
                realFolderName = DirectoryPath;
            else
                realFolderName = BeautifyNames(ref folder);

            try
            {
                Directory.CreateDirectory(realFolderName);
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return 0;
            }


            // Makes display names unique within the export; each group of same-named rows keeps
            // the first name and numbers the rest, e.g. three "a.pdf" rows become "a.pdf",
            // "a(1).pdf", "a(2).pdf". This runs after DCInfo.b2l is added, so the metadata file
            // takes part, but signature rows added below do not.
            foreach (var car in media.GroupBy(g => g.DisplayFileName).Where(w => w.Count() > 1))
            {
                var mArray = car.ToList();
                foreach (var m in mArray)
                {
                    // Position 0 is the first row of the group and keeps its name.
                    if (mArray.IndexOf(m) <= 0) continue;
                    var name = Path.GetFileNameWithoutExtension(m.DisplayFileName) + string.Format("({0})", mArray.IndexOf(m));
                    var ext = Path.GetExtension(m.DisplayFileName);
                    m.DisplayFileName = name + ext;
                }
            }

            if (hasRichedData)
            {
                try
                {
                    var cada = new CryptoProArchFactory();
                    // ToList snapshots the root rows, so signature rows added to media inside the
                    // loop are not visited as roots.
                    foreach (var root in media.Where(w => w.DocRoot).ToList())
                    {

                        Guid cpId = cada.GetCryptoProIdFromDb(docId, root.Id);
                        // Roots with no archive record in the database are skipped.
                        if (cpId == Guid.Empty) continue;

                        var bytesArr = cada.FetchCpArchSigns(cpId);

                        foreach (var cadesA in bytesArr)
                        {
                            // The first signature is named "<root>.cadesA.sig" and later ones get
                            // their index, e.g. "x.pdf.cadesA1.sig" for the second.
                            media.Add(new MediaRow()
                            {
                                DisplayFileName = root.DisplayFileName + ".cadesA"+((bytesArr.IndexOf(cadesA) > 0 ? (bytesArr.IndexOf(cadesA)).ToString() : ""))+".sig",
                                Stream = cadesA.Item2,
                                ContentType = ".sig",
                            });
                            // Unless native signatures are to be kept, every row that SignMatch
                            // pairs with the root's content is removed by Id; this runs again for
                            // each archive signature added.
                            if (!CheckBoxNativeSign)
                            {
                                var nativeSign = media.Where(w => SignFilesHelper.SignMatch(root.Stream, w.Stream));
                                var nativeSignId = nativeSign.Select(s => s.Id).ToArray();
                                foreach (var i in media.Where(a => nativeSignId.Contains(a.Id)).ToList())
                                {
                                    media.Remove(i);
                                }
                            }
                           
                        }
                    }

                }
                catch (Exception e)
                { }
            }

            // The document name is used in the log entry and, in zip mode, as the archive file
            // name.
            var typ = new DocFlowFactory().GetDocName(docId);
            UserActionLogger.Obj.Write(UserActionType.UnloadDocument, $"Выгрузка документа ({typ}) в папку {realFolderName}");
            CreatedFolder = realFolderName;

            if (CreateAsZip)
            {
                try
                {
                    // Entry names are encoded as CP866 for ScanFlow documents and as UTF-8
                    // otherwise.
                    var encodingZip = doc.Flowtype == FlowType.ScanFlow ? Encoding.GetEncoding("CP866") : Encoding.UTF8;
                    using (var ms = new MemoryStream())
                    {
                        // leaveOpen is true so the memory stream stays usable after the archive is
                        // disposed; disposing the archive first is what completes the zip data
                        // before it is copied out.
                        using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true, encodingZip))
                        {
                            foreach (var m in media)
                            {
                                var demoFile = archive.CreateEntry(m.DisplayFileName);
                                using (var entryStream = demoFile.Open())
                                {
                                    using (MemoryStream part = new MemoryStream(m.Stream))
                                    {
                                        part.CopyTo(entryStream);
                                    }
                                }
                            }
                        }
                        // Characters invalid in file names become spaces, and a null document name
                        // yields a file called ".zip".
                        using (var stream = new FileStream(Path.Combine(realFolderName, string.Concat((typ ?? string.Empty).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? ' ' : c)) + ".zip"), System.IO.FileMode.Create))
                        {
                            // The archive wrote to the end of the stream, so it must be rewound
                            // before copying to the file.
                            ms.Seek(0, SeekOrigin.Begin);
                            ms.CopyTo(stream);
                        }
                    }
                    // Zip mode reports success as 1 regardless of how many entries were written.
                    return 1;
                }
                catch (Exception e)
                {
                    return 0;
                }
            }
            else
            {
                // In loose-file mode a failure on one file is logged and the loop continues, so
                // the return value counts only files actually written.
                int count = 0;

                foreach (MediaRow mediaRow in media)
                {
                    try
                    {
                        // An optional department prefix is joined with an underscore, e.g. "Sales"
                        // and "a.pdf" give "Sales_a.pdf", before invalid characters become spaces.
                        var fileNm = (string.IsNullOrEmpty(depFolderName) ? "" : depFolderName + '_') + mediaRow.DisplayFileName;

                        foreach (var invalidCh in Path.GetInvalidFileNameChars())
                        {
                            fileNm = fileNm.Replace(invalidCh, ' ');
                        }

                        var fileToSave = Path.Combine(realFolderName, fileNm);

                        // Paths of 260 characters or more get the Windows extended-length prefix
                        // so the write is not rejected for length.
                        if (fileToSave.Length >= 260)
                        {
                            fileToSave = "\\\\?\\" + fileToSave;
                        }

                        File.WriteAllBytes(fileToSave, mediaRow.Stream);
                        count++;
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);
                    }

                }
                // If nothing was written, the empty directory is removed; errors here are ignored.
                try { if (Directory.GetFiles(realFolderName).Count() == 0) Directory.Delete(realFolderName); } catch { }
                return count;
            }
        }

        /// <summary>
        /// Exports arbitrary media rows by Id without metadata or signatures; it returns the count
        /// written and reports folder errors to the user in a message box.
        /// </summary>
        public int UploadDocument(long[] mediaIds, string folder, bool clearDir = false)
        {

            var realFolderName = string.Empty;

            if (string.IsNullOrEmpty(folder))
                realFolderName = DirectoryPath;
            else
                realFolderName = BeautifyNames(ref folder);

            var media = new MediaFactory().FetchMediaList(mediaIds);
            try
            {
                DirectoryInfo di;
                // An existing directory is reused, and clearDir deletes only its top-level files,
                // not subdirectories.
                if (Directory.Exists(realFolderName))
                {
                    di = new DirectoryInfo(realFolderName);
                    if (clearDir)
                        di.GetFiles().ToList().ForEach(f => File.Delete(f.FullName));
                }
                else
                    di = Directory.CreateDirectory(realFolderName);
            }
            catch (Exception e)
            {
                _logger.Error(e);
                MessageBox.Show("Ошибка создания папки для выгрузки.\n" + e.Message, @"Ошибка выгрузки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            var count = 0;
            // Names are compared case-insensitively, as on Windows file systems, so "A.pdf" and
            // "a.pdf" collide.
            var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (MediaRow mediaRow in media)
            {
                try
                {
                    // Only the last path segment of the stored file name is used, whichever
                    // separator it contains.
                    var fileNm = mediaRow.FileName.Split(
                        new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar })
                        .LastOrDefault();

                    foreach (var invalidCh in Path.GetInvalidFileNameChars())
                    {
                        fileNm = fileNm.Replace(invalidCh, ' ');
                    }

                    var baseNm = fileNm;
                    var n = 0;
                    // Add fails for a name already taken, and the counter keeps rising until a
                    // free name is found, e.g. a third "a.pdf" becomes "a(2).pdf".
                    while (!usedNames.Add(fileNm))
                        fileNm = Path.GetFileNameWithoutExtension(baseNm) + string.Format("({0})", ++n) + Path.GetExtension(baseNm);

                    var fileToSave = Path.Combine(realFolderName, fileNm);

                    if (fileToSave.Length >= 260)
                        fileToSave = "\\\\?\\" + fileToSave;

                    File.WriteAllBytes(fileToSave, mediaRow.Stream);
                    count++;
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }
            }

            // CreatedFolder is set after writing, and it still names the directory even if the
            // next line deletes it for being empty.
            CreatedFolder = realFolderName;
            try { if (Directory.GetFiles(realFolderName).Count() == 0) Directory.Delete(realFolderName); } catch { }

            // The logged count is the number of requested Ids, not the number of files written.
            UserActionLogger.Obj.Write(UserActionType.UnloadDocument, string.Format("Выгрузка файлов ({0}) в папку {1}", mediaIds.Count(), realFolderName));
            return count;
        }

        /// <summary>
        /// Builds the target directory path and also strips invalid path characters from the
        /// caller's folder value through the ref parameter.
        /// </summary>
        string BeautifyNames(ref string folder)
        {
            foreach (var invalidCh in Path.GetInvalidPathChars())
            {
                if (folder.Contains(invalidCh))
                    folder = folder.Replace(invalidCh.ToString(), string.Empty);
            }

            // Slashes and question marks become spaces after the path is combined with
            // DirectoryPath.
            var realFolderName = Path.Combine(DirectoryPath, folder).Replace("/", " ").Replace('?', ' ');

            // Keeps only the first colon (the drive letter) by removing the last colon repeatedly,
            // e.g. "C:\out\Inv: 5" becomes "C:\out\Inv 5".
            while (realFolderName.Count(c => c == ':') > 1)
            {
                var firstInd = realFolderName.LastIndexOf(':');
                realFolderName = realFolderName.Remove(firstInd, 1);
            }

            // An existing directory is not reused; a "_" plus a
            // day-month-year-hour-minute-second-hundredths timestamp is appended instead.
            if (Directory.Exists(realFolderName))
            {
                realFolderName = realFolderName + "_" + DateTime.Now.ToString("ddMMyyhhmmssff");
            }

            return realFolderName;
        }

        /// <summary>
        /// Builds the DCInfo.b2l metadata for one document, choosing live API data or stored flow
        /// rows; any exception is logged with the Id and returns null.
        /// </summary>
        MediaRow MakeDCInfob2l(long id)
        {
            // The API is initialised only when full metadata is requested and no token exists yet;
            // auth then reflects whether a token is now present.
            if (FullMetadata && String.IsNullOrEmpty(DiadocApiAction.DiadocInstance.CurrentApi.AuthToken))
            {
                DiadocApiAction.DiadocInstance.CurrentApi.AutoInitDiadoc(false);
            }
            bool auth = !String.IsNullOrEmpty(DiadocApiAction.DiadocInstance.CurrentApi.AuthToken);

            Diadoc.Api.Proto.Documents.Document doc = new Diadoc.Api.Proto.Documents.Document();
            DiadocView diadocFlow = new DiadocView();

            try
            {
                // The minimal flow row supplies the organisation, box, message and entity Ids and
                // the counterparty, and is needed in both branches.
                var miniDoc = new DiadocFlowFactory().GetMinimalDiadocFlowList(new[] { id }).FirstOrDefault();
                if (miniDoc == null)
                    return null;

                // With a token, the document is fetched live from the organisation's first box;
                // otherwise the stored flow row supplies the same fields.
                if (auth)
                {
                    var cmd = new DiadocApiAction.ApiCommand.DocumentCommand();
                    doc = cmd.GetDocument(miniDoc.DiadocOrg.Boxes.First().BoxId, miniDoc.DiadocMessageId, miniDoc.DiadocEntityId);
                }
                else
                    diadocFlow = new DiadocFlowFactory().GetDiadocFlowList(id).FirstOrDefault();

                // Looks up the department name by Id within the document's organisation, used
                // below unless the Id is the empty GUID.
                var depart = new DiadocDepartmentFactory()
                    .GetDepartments(new[] { miniDoc.DiadocOrg.Id })
                    .Where(w => w.DepartmentId == miniDoc.DeparmentId).FirstOrDefault();

                var tags = new TagFactory().GetAllTagRelDoc(id);


                // Metadata entries are sorted by key so they are written in a stable order.
                var metas = new DiadocFlowFactory().FetchDiadocMetadata(new long[] {id}).OrderBy(o => o.Key).ToList();
                var docTypes = new DiadocDocTypesFactory().FetchDocTypes();

                // The declaration states windows-1251, which matches the encoding used when saving
                // below.
                var xdoc = new XDocument(new XDeclaration("1.0", "windows-1251", null));

                XElement element = new XElement("Document");
                element.Add(new XAttribute("DocSource", "Диадок"),
                    new XAttribute("GeneratedBy", "B2_EdSafeKeep"),
                    new XElement("Title", auth ? doc.Title : diadocFlow.Title),
                    new XElement("Type", auth ? doc.Type.ToString() : diadocFlow.TypeNamedId),
                    new XElement("TypeNamedId", auth ? doc.TypeNamedId : diadocFlow.TypeNamedId),
                    new XElement("DocTypeName", auth ? docTypes.FirstOrDefault((f) => f.Key == doc.TypeNamedId).Value : diadocFlow.Type),
                    new XElement("Status", auth ? doc.DocflowStatus.PrimaryStatus.Severity : diadocFlow.Status),
                    new XElement("StatusRus", auth ? doc.DocflowStatus.PrimaryStatus.StatusText : diadocFlow.StatusRus),
                    new XElement("DocflowStatus", new XElement("PrimaryStatus",
                        new XElement("Severity", auth ? doc.DocflowStatus.PrimaryStatus.Severity : diadocFlow.Status),
                        new XElement("Text", auth ? doc.DocflowStatus.PrimaryStatus.StatusText : diadocFlow.StatusRus))),
                    new XElement("RevocationStatus", auth ? doc.RevocationStatus.ToString() : string.Empty),
                    new XElement("RevocationStatusRus", auth ? UploadHelper.GetRevocationStatus(doc.RevocationStatus.ToString()) : string.Empty),
                    new XElement("RoamingNotificationStatus", auth ? doc.RoamingNotificationStatus.ToString() : string.Empty),
                    new XElement("RoamingNotificationStatusRus", auth ? UploadHelper.GetRoamingStatus(doc.RoamingNotificationStatus.ToString()) : string.Empty),
                    new XElement("RecipientResponseStatus", auth ? doc.RecipientResponseStatus.ToString() : string.Empty),
                    new XElement("SenderSignatureStatus", auth ? doc.SenderSignatureStatus.ToString() : string.Empty),
                    new XElement("Direction", auth ? doc.DocumentDirection.ToString() : diadocFlow.Direction),
                    new XElement("Filename", auth ? doc.FileName : diadocFlow.FileName),
                    new XElement("PathURL", auth ? "https://diadoc.kontur.ru/" + miniDoc.DiadocOrg.Boxes.First().BoxIdGuid + "/Document/Show?letterId=" + doc.MessageId + "&documentId=" + doc.EntityId : diadocFlow.PathUrl),
                    new XElement("DocumentId", auth ? doc.EntityId : diadocFlow.DiadocEntityId),
                    new XElement("PackageId", auth ? doc.PacketId ?? string.Empty : string.Empty),
                    new XElement("Timestamp", auth ? doc.LastModificationTimestamp.ToString() : diadocFlow.DocumentLastStamp),
                    new XElement("DocumentNumber", auth ? doc.DocumentNumber : diadocFlow.DocumentNumber),
                    new XElement("DocumentDate", auth ? doc.DocumentDate : diadocFlow.DocumentDate),
                    new XElement("Counteragent",
                        new XElement("INN", miniDoc.DiadocCounteragent.Inn),
                        new XElement("KPP", miniDoc.DiadocCounteragent.Kpp),
                        new XElement("Name", miniDoc.DiadocCounteragent.FullName)),
                    new XElement("Organization",
                        new XElement("INN", miniDoc.DiadocOrg.Inn),
                        new XElement("KPP", miniDoc.DiadocOrg.Kpp),
                        new XElement("Name", miniDoc.DiadocOrg.FullName)),
                     new XElement("Department",
                        new XElement("DepartmentId", miniDoc.DeparmentId),
                        new XElement("DepartmentName", miniDoc.DeparmentId == Guid.Empty.ToString() ? "Головное подразделение" : depart?.Name)),
                     new XElement("PowersOfAttorney", auth ? doc.DocflowStatus.PowerOfAttorneyGeneralStatus?.Severity.ToString() : diadocFlow.PowerOfAttorneyStatus),
                     new XElement("ApplicationTags", string.Empty),
                     new XElement("DiadocDocumentMetadata", string.Empty));
                xdoc.Add(element);

                // Tag values are written by type: date tags use the timestamp, decimal tags the
                // decimal value, others the text value.
                var tagElement = xdoc.Root.Element("ApplicationTags");
                tags.ForEach(t =>
                {
                    tagElement.Add(new XElement("ApplicationTag",
                                     new XAttribute("TagName", t.TagName),
                                     new XAttribute("TagValue", t.TypeOfTag == TagType.DateType
                                         ? t.TagTimestampValue.ToString()
                                         : t.TypeOfTag == TagType.DecimalType
                                             ? t.TagDecimalValue.ToString()
                                             : t.TagValue)));
                });

                // Each metadata pair becomes a DocumentMetadata element with Key and Value
                // attributes.
                var metaElement = xdoc.Root.Element("DiadocDocumentMetadata");
                metas.ForEach(fe =>
                {
                    metaElement.Add(new XElement("DocumentMetadata",
                        new XAttribute("Key", fe.Key),
                        new XAttribute("Value", fe.Value)));
                });

                // Explanatory XML comments go before the Title element and before the first tag,
                // if any tag exists.
                xdoc.Root.Descendants("Title").FirstOrDefault()?.AddBeforeSelf(new XComment("Наименование документа"));
                xdoc.Root.Descendants("ApplicationTag").FirstOrDefault()?.AddBeforeSelf(new XComment("Тэг - пользователем добавленный атрибут"));
                // Serialises the document to windows-1251 bytes and wraps them as an in-memory
                // media row named DCInfo.b2l.
                var by = StreamClass.GetBytesFromTextWriter(w => xdoc.Save(w), Encoding.GetEncoding("windows-1251"));
                return new MediaRow() { Stream = by, FileName = "DCInfo.b2l", DisplayFileName = "DCInfo.b2l", FileType = ".b2l" };
            }
            catch (Exception e)
            {
                _logger.Error(e, id.ToString());
                return null;
            }

        }

        /// <summary>
        /// Builds DCInfo.b2l for a document from stored scan-flow data, with the same element set
        /// as the API version but most status fields left empty; it returns null if the document is
        /// missing or on any exception.
        /// </summary>
        MediaRow MakeScanDCInfob2l(long id)
        {
            try
            {
                var doc = new ScanFlowFactory().GetScanFlow(new[] { id }).FirstOrDefault();

                if (doc == null)
                    return null;

                var tags = new TagFactory().GetAllTagRelDoc(id);

                var xdoc = new XDocument(new XDeclaration("1.0", "windows-1251", null));
                XElement element = new XElement("Document");
                // Unlike the API version, Organization comes before Counteragent, and the sender
                // fills Organization while the receiver fills Counteragent; null parties give
                // empty elements.
                element.Add(new XAttribute("DocSource", "Документ с диска"),
                    new XAttribute("GeneratedBy", "B2_EdSafeKeep"),
                    new XElement("Title", doc.Name),
                    new XElement("Type", string.Empty),
                    new XElement("TypeNamedId", string.Empty),
                    new XElement("DocTypeName", doc.DocTypeName),
                    new XElement("Status", string.Empty),
                    new XElement("StatusRus", string.Empty),
                    new XElement("DocflowStatus", string.Empty),
                    new XElement("RevocationStatus", string.Empty),
                    new XElement("RevocationStatusRus", string.Empty),
                    new XElement("RoamingNotificationStatus", string.Empty),
                    new XElement("RoamingNotificationStatusRus", string.Empty),
                    new XElement("RecipientResponseStatus", string.Empty),
                    new XElement("SenderSignatureStatus", string.Empty),
                    new XElement("Direction", doc.Direction.GetDescription()),
                    new XElement("Filename", doc.FileName),
                    new XElement("PathURL", string.Empty),
                    new XElement("DocumentId", doc.Id.ToString()),
                    new XElement("PackageId", string.Empty),
                    new XElement("Timestamp", doc.LoadDate.ToString()),
                    new XElement("DocumentNumber", doc.DocNum),
                    new XElement("DocumentDate", doc.DocDate),
                    new XElement("Organization",
                        new XElement("INN", doc.Sender?.Inn),
                        new XElement("KPP", doc.Sender?.Kpp),
                        new XElement("Name", doc.Sender?.Name)),
                    new XElement("Counteragent",
                        new XElement("INN", doc.Reciever?.Inn),
                        new XElement("KPP", doc.Reciever?.Kpp),
                        new XElement("Name", doc.Reciever?.Name)),
                     new XElement("Department",
                        new XElement("DepartmentId", string.Empty),
                        new XElement("DepartmentName", doc.DepartamentId == null ? "Головное подразделение" : doc.DepartamentName)), 
                     new XElement("PowersOfAttorney", string.Empty),
                     new XElement("ApplicationTags", string.Empty),
                     new XElement("DiadocDocumentMetadata", string.Empty));
                xdoc.Add(element);

                var tagElement = xdoc.Root.Element("ApplicationTags");
                tags.ForEach(t =>
                {
                    tagElement.Add(new XElement("ApplicationTag",
                                     new XAttribute("TagName", t.TagName),
                                     new XAttribute("TagValue", t.TypeOfTag == TagType.DateType
                                         ? t.TagTimestampValue.ToString()
                                         : t.TypeOfTag == TagType.DecimalType
                                             ? t.TagDecimalValue.ToString()
                                             : t.TagValue)));
                });

                xdoc.Root.Descendants("Title").FirstOrDefault()?.AddBeforeSelf(new XComment("Наименование документа"));
                xdoc.Root.Descendants("ApplicationTag").FirstOrDefault()?.AddBeforeSelf(new XComment("Тэг - пользователем добавленный атрибут"));
                // Saved with the same encoding and file name as the API version, so the two
                // outputs are handled alike by UploadDocument.
                var by = StreamClass.GetBytesFromTextWriter(w => xdoc.Save(w), Encoding.GetEncoding("windows-1251"));
                return new MediaRow() { Stream = by, FileName = "DCInfo.b2l", DisplayFileName = "DCInfo.b2l", FileType = ".b2l" };
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }

        }
    }
}
