/*
 * Reads and writes attachment records (Media) and their links to document flows (InterMedia)
 * through Entity Framework, building a new context with DbContextBuilder.Build in each method.
 * Adding saves the Media first so it has an Id, then adds the link, and removal deletes the
 * archive entry, link and media for one id together. The fetch methods join Media to InterMedia by
 * flow id, turn each entity into a MediaRow with FillRow and label it with GetType, which reads
 * the file name, extension and parsed XML content. FetchMediaListDiadoc and FetchMediaListSbis
 * also pair signature files with root documents and attach archive data. CopyMedia records the
 * source id in OriginalMediaId, and FetchMediaListDossier and CancelUnion later read that field.
 */
using QuasaNex.Domain.Items.Media;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Data.SqlClient;
using RalleRo.Data.Factories.General;
using System.Data.Entity;
using QuasaNex.Core;
using QuasaNex.Core.Helpers;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using System.Data.SqlTypes;
using QuasaNex.Domain.Items.DocFlow;
using RalleRo.Data.Factories.CryptoProArchive;
using GostCryptography.Pkcs;

namespace RalleRo.Data.Factories.FactMedia
{
    public class MediaFactory : DbFactory
    {
        /// <summary>
        /// Static, so every MediaFactory instance shares it; it starts as null.
        /// </summary>
        public static Dictionary<string, string> HashDictionary = null;

        public string[] FnsKnd = new []
        {
            "1151100",
            "1151001",
            "1151111",
            "",
            ""
        };

        public MediaFactory() : base()
        {

        }

        /// <summary>
        /// Exceptions are logged and swallowed, so the caller gets no sign of failure. If the
        /// second save fails, the Media row from the first save stays in the table with no
        /// InterMedia link.
        /// </summary>
        public void SetScanMedia(MediaRow row, long docFlowId)
        {
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    // An empty Guid on the row is replaced by a new one, so each stored media gets
                    // a non-empty guides value. LoadDate is the time of saving, not a value from
                    // the row, and a null InnerText is stored as an empty string.
                    var media = new Media
                    {
                        guides = row.Guid == Guid.Empty ? Guid.NewGuid() : row.Guid,
                        FileName = row.FileName,
                        contentType = row.ContentType,
                        stream = row.Stream,
                        InnerText = row.InnerText ?? String.Empty,
                        LoadDate = DateTime.Now,
                        DocumentType = row.DocumentType,
                        DocRoot = row.DocRoot,
                        FileInfo = row.FileInfo
                    };
                    var savedMedia = context.Media.Add(media);
                    // This first save gives savedMedia its database Id, and the InterMedia link
                    // below needs that Id. Without the save, MediaId would still be 0.
                    context.SaveChanges();

                    var docMeda = new InterMedia()
                    {
                        MediaId = savedMedia.Id,
                        DocFlowId = docFlowId
                    };

                    context.InterMedia.Add(docMeda);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Looks up the media, its first InterMedia link and its first CpArchDocFlow entry by the
        /// same id, marks whichever exist for removal and saves once. Any other links or archive
        /// entries for this media are not touched. Returns true when SaveChanges reports at least
        /// one affected entry, so an id with no matching rows gives false.
        /// </summary>
        public bool RemoveMedia(long id)
        {
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var media = context.Media.FirstOrDefault(f => f.Id == id);
                var interMedia = context.InterMedia.FirstOrDefault(f => f.MediaId == id);
                var cpArch = context.CpArchDocFlow.FirstOrDefault(f => f.MediaId == id);
                if (cpArch != null)
                    context.CpArchDocFlow.Remove(cpArch);
                if (interMedia != null)
                    context.InterMedia.Remove(interMedia);
                if (media != null)
                    context.Media.Remove(media);
                var result = context.SaveChanges();
                return result != 0;
            }
        }

        /// <summary>
        /// Copies each row into a new Media with a fresh Guid and links it to docFlowId, storing
        /// the source row's Id in OriginalMediaId. FetchMediaListDossier uses that field to flag
        /// copies, and CancelUnion uses it to find them.
        /// </summary>
        public bool CopyMedia(List<MediaRow> rows, long docFlowId)
        {

            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                try
                {
                    foreach (var row in rows)
                    {
                        var item = new Media
                        {
                            blob = row.Blob,
                            contentType = row.ContentType,
                            DocRoot = row.DocRoot,
                            DocumentType = row.DocumentType,
                            FileInfo = row.FileInfo,
                            FileName = row.FileName,
                            guides = Guid.NewGuid(),
                            InnerText = row.InnerText,
                            LoadDate = row.LoadDate,
                            stream = row.Stream
                        };
                        context.Media.Add(item);

                        // The link points at the Media object rather than a MediaId, so Entity
                        // Framework sets the foreign key once the new media has been inserted in
                        // the same save.
                        var inner = new InterMedia
                        {
                            DocFlowId = docFlowId,
                            Media = item,
                            OriginalMediaId = row.Id
                        };
                        context.InterMedia.Add(inner);

                        // Each row is saved as it is processed. If an exception happens partway,
                        // the copies already saved remain, the error is logged and false is
                        // returned.
                        context.SaveChanges();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the stored bytes of the media with this Id, or null when no row matches.
        /// </summary>
        public byte[] GetFileBytes(long id)
        {
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var row = context.Media.FirstOrDefault(f => f.Id == id);
                return row?.stream;
            }
        }

        /// <summary>
        /// Same as the Id overload, but looks the media up by its guides value.
        /// </summary>
        public byte[] GetFileBytes(Guid guid)
        {
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var row = context.Media.FirstOrDefault(f => f.guides == guid);
                return row?.stream;
            }
        }

        /// <summary>
        /// A null haveRoot applies no DocRoot filter, while true or false keeps only media whose
        /// DocRoot equals it. A media linked to the same flow by two InterMedia rows appears twice
        /// in the result.
        /// </summary>
        public List<MediaRow> GetMedia(long id, bool? haveRoot = null)
        {
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var query = (from m in context.Media
                             join s in context.InterMedia on m.Id equals s.MediaId
                             where s.DocFlowId == id && (haveRoot == null || m.DocRoot == haveRoot)
                             select new MediaRow
                             {
                                 // Only these five fields are projected, so Guid, Blob, InnerText,
                                 // FileInfo and FileType stay at their defaults.
                                 Id = m.Id,
                                 FileName = m.FileName,
                                 Stream = m.stream,
                                 ContentType = m.contentType,
                                 DocRoot = m.DocRoot
                             }).ToList();
                return query;
            }
        }

        public MediaList FetchMediaListDossier(long scanflowId)
        {
            var result = new MediaList();
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {

                // Include loads each media's whole InterMedia collection, links to other flows
                // included, and that collection is read below to flag copies.
                var dto = context.Media.Include(i => i.InterMedia)
                    .Where(w => w.InterMedia.Any(a => a.DocFlowId == scanflowId));

                foreach (var item in dto)
                {
                    var row = FillRow(item);
                    // A stored FileInfo replaces the computed type, so GetType runs only when
                    // FileInfo is null.
                    row.FileType = item.FileInfo ?? GetType(item);

                    // True when any link of this media, for any flow, has an OriginalMediaId,
                    // which CopyMedia sets on the links it creates.
                    row.IsNotOriginal = item.InterMedia.Any(a => a.OriginalMediaId.HasValue);
                    result.Add(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Errors outside the per-signature block are logged, and the method then returns null
        /// instead of a partial list.
        /// </summary>
        public MediaList FetchMediaListDiadoc(long diadocId)
        {
            var result = new MediaList();
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    var query = (from m in context.Media
                                 join s in context.InterMedia on m.Id equals s.MediaId
                                 where s.DocFlowId == diadocId
                                 select m);
                    var dto = query.ToList();

                    // The Title of this flow becomes the type of root files for which GetType
                    // finds no label.
                    var docDiarivr = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(f => f.Id == diadocId);

                    foreach (var item in dto)
                    {
                        // When HideM4D is set, files whose last segment after splitting on '/'
                        // starts with ON_DOVBB or ON_EMCHD, compared in upper case, are left out.
                        // For example, 'in/on_emchd_1.xml' is hidden.
                        if (!LocalSettings.Instance.HideM4D || (!item.FileName.Split('/').LastOrDefault().ToUpper().StartsWith(@"ON_DOVBB") &&
                        !item.FileName.Split('/').LastOrDefault().ToUpper().StartsWith(@"ON_EMCHD")))
                        {
                            var row = FillRow(item);
                            row.FileType = GetType(item, docDiarivr.Title);

                            result.Add(row);
                        }
                    }

                    // This second pass treats a row as a signature only when its ContentType,
                    // lower-cased and stripped of leading dots, is in DigSignatureExtention. For
                    // example, '.SIG' is checked as 'sig'.
                    result.ForEach(fe =>
                    {
                        if (Constants.DigSignatureExtention.Contains(fe.ContentType.ToLower().TrimStart('.')))
                        {
                            // An exception anywhere in this block leaves ReachedId and
                            // CadesAStampDate unset for this row, and the loop goes on to the next
                            // row.
                            try
                            {

                                // Each signature row is tested against every root media in dto,
                                // including roots left out by the HideM4D filter. When SignMatch
                                // pairs them, the archive id stored for this flow and root is
                                // looked up.
                                foreach (var root in dto.Where(w => w.DocRoot))
                                {
                                    if (CryptoHelper.SignMatch(root.stream, fe.Stream))
                                    {
                                        CryptoProArchFactory archFactory = new CryptoProArchFactory();
                                        var cpReachId = archFactory.GetCryptoProIdFromDb(diadocId, root.Id);
                                        var cryptoProArchives = archFactory.FetchCpArchSigns(cpReachId);

                                        // Takes the final entry of the list that FetchCpArchSigns
                                        // returns for this archive id.
                                        var last = cryptoProArchives.LastOrDefault();
                                        var rootRow = result.FirstOrDefault(first => first.Id == root.Id);

                                        // The CMS is built with the root document's bytes as its
                                        // content, and Decode then loads the archived signature
                                        // into it.
                                        GostSignedCms gostSignedCms = new GostSignedCms(new ContentInfo(rootRow.Stream));
                                        gostSignedCms.Decode(last.FileData);

                                        CryptoHelper.GetSignatureInfo(gostSignedCms);
                                        BouncyCastleInfo.TspInfo(gostSignedCms.Encode());
                                        // The archive timestamp's generation time, converted to
                                        // local time, becomes CadesAStampDate, and ReachedId keeps
                                        // the archive id. If a later root also matches, it
                                        // overwrites both.
                                        var hh = BouncyCastleInfo.ExtractArchiveTimestamp(gostSignedCms.Encode());

                                        fe.ReachedId = cpReachId;
                                        fe.CadesAStampDate = hh.TimeStampInfo.GenTime.ToLocalTime();

                                    }

                                }
                            }
                            catch (Exception)
                            {
                            }

                            // Runs even when the archive step failed. Item5 of the tuple, when
                            // present, is shown as local time in the form 'dd.MM.yyyy HH:mm:ss'.
                            // An exception here reaches the outer catch, so the whole result
                            // becomes null.
                            var endDate = CryptoHelper.GetSignInfoTuple(fe.Stream).Item5;
                            if (endDate.HasValue)
                            {
                                fe.CertEndDate = endDate.Value.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss");
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Follows the same steps as FetchMediaListDiadoc, with three differences: there is no
        /// HideM4D filter, the SbisFlow's DocName is the fallback title, and no CertEndDate is set.
        /// </summary>
        public MediaList FetchMediaListSbis(long sbisId)
        {
            var result = new MediaList();
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    var query = (from m in context.Media
                                 join s in context.InterMedia on m.Id equals s.MediaId
                                 where s.DocFlowId == sbisId
                                 select m);
                    var dto = query.ToList();

                    var docDiarivr = context.DocFlow.OfType<SbisFlow>().FirstOrDefault(f => f.Id == sbisId);
                    foreach (var item in dto)
                    {
                        var row = FillRow(item);
                        row.FileType = GetType(item, docDiarivr.DocName);

                        result.Add(row);
                    }

                    result.ForEach(fe =>
                    {
                        if (Constants.DigSignatureExtention.Contains(fe.ContentType.ToLower().TrimStart('.')))
                        {
                            try
                            {
                                foreach (var root in dto.Where(w => w.DocRoot))
                                {
                                    if (CryptoHelper.SignMatch(root.stream, fe.Stream))
                                    {
                                        CryptoProArchFactory archFactory = new CryptoProArchFactory();
                                        var cpReachId = archFactory.GetCryptoProIdFromDb(sbisId, root.Id);
                                        var cryptoProArchives = archFactory.FetchCpArchSigns(cpReachId);

                                        var last = cryptoProArchives.LastOrDefault();
                                        var rootRow = result.FirstOrDefault(first => first.Id == root.Id);

                                        GostSignedCms gostSignedCms = new GostSignedCms(new ContentInfo(rootRow.Stream));
                                        gostSignedCms.Decode(last.FileData);

                                        CryptoHelper.GetSignatureInfo(gostSignedCms);
                                        BouncyCastleInfo.TspInfo(gostSignedCms.Encode());
                                        var hh = BouncyCastleInfo.ExtractArchiveTimestamp(gostSignedCms.Encode());

                                        fe.ReachedId = cpReachId;
                                        fe.CadesAStampDate = hh.TimeStampInfo.GenTime.ToLocalTime();
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// A filter of None keeps every media linked to the flow. With PrintForm set, only file
        /// names whose lower-case form contains 'печат' are kept. A filter without PrintForm that
        /// is not None matches nothing in the query.
        /// </summary>
        public MediaList FetchMediaList(long docFlowId, MediaFilter mediaFilter = MediaFilter.None)
        {
            var result = new MediaList();
            List<Media> dto;
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var flagPrint = mediaFilter.HasFlag(MediaFilter.PrintForm);
                var query = (from m in context.Media
                             join s in context.InterMedia on m.Id equals s.MediaId
                             where s.DocFlowId == docFlowId &&
                              (mediaFilter == MediaFilter.None || flagPrint && m.FileName.ToLower().Contains("печат"))
                             select m);
                dto = query.ToList();
            }
            // When the filtered query finds nothing and XdocOrAll is set, the call repeats with
            // None. For example, PrintForm combined with XdocOrAll returns the matching files when
            // there are any, and otherwise every linked media.
            if (dto.Count == 0 && mediaFilter.HasFlag(MediaFilter.XdocOrAll))
                return FetchMediaList(docFlowId, MediaFilter.None);

            foreach (var item in dto)
            {
                // Applies the same HideM4D name filter as FetchMediaListDiadoc, here to the list
                // that was loaded before the context closed.
                if (!LocalSettings.Instance.HideM4D || (!item.FileName.Split('/').LastOrDefault().ToUpper().StartsWith(@"ON_DOVBB") && 
                    !item.FileName.Split('/').LastOrDefault().ToUpper().StartsWith(@"ON_EMCHD")))
                result.Add(FillRow(item));
            }

            return result;
        }

        /// <summary>
        /// Contains on the array becomes an IN condition in the query. Ids with no media are
        /// skipped, and the database decides the row order. No HideM4D filter is applied, and
        /// FileType is left unset.
        /// </summary>
        public MediaList FetchMediaList(long[] mediaIds)
        {
            var result = new MediaList() ;
            List<Media> dto;
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var query = context.Media.Where(m => mediaIds.Contains(m.Id));
                dto = query.ToList();
            }

            foreach (var item in dto)
            {
                result.Add(FillRow(item));
            }

            return result;
        }

        /// <summary>
        /// DisplayFileName is the last segment after splitting on both '/' and '\', so 'a\b/c.pdf'
        /// gives 'c.pdf'. FileType is not set here, and callers fill it themselves.
        /// </summary>
        private MediaRow FillRow(Media item)
        {
            return new MediaRow
            {
                FileName = item.FileName,
                ContentType = item.contentType,
                Blob = item.blob,
                Id = item.Id,
                Guid = item.guides,
                Stream = item.stream,
                InnerText = item.InnerText,
                DocRoot = item.DocRoot,
                DisplayFileName = item.FileName.Split('/','\\').LastOrDefault(),
                FileInfo = item.FileInfo
            };
        }

        /// <summary>
        /// XML files are tried in this order: a Knd code found by ParseFnsDoc, a name starting with
        /// ПФР_, a name starting with СФР_, and otherwise a format lookup by name. M4D and
        /// DP_UNISOOBSCH names then get extra text appended. Signature files, non-root PDFs and
        /// .oilic files get their labels separately, and an empty result falls back to title, then
        /// to the extension, then to a fixed label.
        /// </summary>
        private string GetType(Media item, string title = null)
        {
            string result = String.Empty;
            // The extension is the text after the last dot of the full path. A name with no dot
            // yields the whole path, which then matches none of the branches.
            var extention = item.FileName.Split('.').LastOrDefault();
            var fileNameEx = item.FileName.Split('/', '\\').LastOrDefault();
            if (extention.ToLower() == "xml")
            {
                var trueName = item.FileName.Split('/', '\\').LastOrDefault();
                var parseKnd = XmlFnsPfrExtract.ParseFnsDoc(item.stream);

                if (!String.IsNullOrEmpty(parseKnd?.Knd))
                {
                    // If the Knd code is not in KndDocument, the default pair's tuple Item1 is null,
                    // so the name part is null.
                    result = FnsDocData.KndDocument.FirstOrDefault(f => f.Key == parseKnd.Knd).Value.Item1;
                    // The period code is mapped through TaxPeriod and the year appended, which
                    // gives '<name> за <period> <year> года'. An unknown period maps to null, and
                    // null adds nothing to the text.
                    if (!String.IsNullOrEmpty(parseKnd.Period))
                    {
                        var strPeriod = FnsDocData.TaxPeriod.FirstOrDefault(f => f.Key == parseKnd.Period).Value;
                        result += " за " + strPeriod + (String.IsNullOrEmpty(parseKnd.Year) ? String.Empty :
                                (" " + parseKnd.Year + " года"));
                    }
                }
                else if (trueName.ToUpper().StartsWith("ПФР_"))
                {
                    var parsePfr = XmlFnsPfrExtract.ParsePfrDoc(item.stream);

                    if (parsePfr != null)
                    {
                        result = parsePfr.DocName;
                    }
                    else
                    {
                        // When ParsePfrDoc returns null, the label comes from the first
                        // PfrTechnics key that appears anywhere in the name. If no key matches,
                        // the result is null and the fixed label below applies.
                        result = PfrDocData.PfrTechnics.FirstOrDefault(f => trueName.Contains(f.Key)).Value;
                    }

                    if (String.IsNullOrEmpty(result))
                    {
                        result = "Технологический файл отчета в СФР";
                    }
                }
                else if (trueName.ToUpper().StartsWith("СФР_"))
                {
                    var parsePfr = XmlFnsPfrExtract.ParseServicePfrDoc(item.stream);
                    // For СФР_ files the label always comes from the PfrTechnics lookup. Any
                    // parsed CheckingResult is appended after '. ' with a closing dot.
                    result = PfrDocData.PfrTechnics.FirstOrDefault(f => trueName.Contains(f.Key)).Value;
                    if (!String.IsNullOrEmpty(parsePfr?.CheckingResult))
                    {
                        result += ". " + parsePfr.CheckingResult + ".";
                    }

                    if (String.IsNullOrEmpty(result))
                    {
                        result = "Технологический файл отчета в СФР";
                    }
                }
                else
                {
                    result = DiadocDocFormats.GetFormatInfo(trueName);
                }
                // This check and the next run after every XML branch above, so the extra text is
                // added to whichever label was chosen. Because of ?., a missing M4D attribute adds
                // only a trailing space.
                if (trueName.ToUpper().StartsWith("ON_DOVBB") || trueName.ToUpper().StartsWith("ON_EMCHD"))
                {
                    result = result + " " + XmlM4DExtract.GetXmlM4DAttribute(item.stream)?.NameConfidant;
                }
                if (trueName.ToUpper().StartsWith("DP_UNISOOBSCH"))
                {
                    result = result + " " + XmlServiceExtract.GetXmlUMStatus(item.stream);
                }
            }
            else if (Constants.DigSignatureExtention.Contains(extention.ToLower()))
            {
                result = CryptoHelper.GetSignInfoForGrid(item.stream);
            }
            else if (extention.ToLower() == "pdf" && item.DocRoot == false)
            {
                // Prefixes are compared case-insensitively on the last path segment. Root PDFs
                // skip this branch, and a non-root PDF with none of these prefixes gets an empty
                // result, which goes to the fallback below.
                result =
                    fileNameEx.ToLower().StartsWith("протокол") ?
                    "Протокол передачи документа" :
                    fileNameEx.ToLower().StartsWith("печат") ?
                    "Печатная копия электронного документа" :
                    fileNameEx.ToUpper().StartsWith("СФР_УПП") ?
                    "Печатная форма Универсального протокола проверки отчета в СФР" :
                    String.Empty;
            }
            else if (extention.ToLower() == "oilic")
            {
                result = "Регистрационная карта на ПО ПК Баланс-2";
            }
            // The check is for the empty string only, so a null label from the Knd lookup is
            // returned as null.
            if (result == String.Empty)
            {
                if (item.DocRoot && !String.IsNullOrEmpty(title))
                {
                    result = title;
                }
                else result = FileExtentions.FileTypeByExt(extention);

                if (result == String.Empty)
                {
                    result = "Служебный файл";
                }
            }
            return result;
        }

        /// <summary>
        /// The MediaRow created first is replaced by FillRow's result, so FileType stays unset.
        /// </summary>
        public MediaRow FetchRow(int id)
        {
            var result = new MediaRow();
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                var item = context.Media.FirstOrDefault(w => w.Id == id);
                result = FillRow(item);
            }
            return result;
        }

        /// <summary>
        /// Lists root media whose InnerText is null or empty as tuples of Id, stored bytes and
        /// content type. The Id is the key that UpdateInnerText takes.
        /// </summary>
        public List<(long, byte[], string)> FetchListMediaNonInnerText()
        {
            var result = new List<(long, byte[], string)>();
            using (var context = RalleRo.Data.DbContextBuilder.Build())
            {
                // The projection reads only three columns. The query runs while the context is
                // still open, during the foreach below.
                var query = context.Media
                                    .Where(w => w.DocRoot == true && String.IsNullOrEmpty(w.InnerText))
                                    .Select(s => new
                                    {
                                        s.Id,
                                        s.stream,
                                        s.contentType
                                    });

                foreach (var t in query)
                {
                    result.Add((t.Id, t.stream, t.contentType));
                }

                return result;
            }
        }

        /// <summary>
        /// If no media has this id, the assignment throws, and the error is logged and false
        /// returned. After a save it returns true, even when the text did not change.
        /// </summary>
        public bool UpdateInnerText(long id, string text)
        {
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    var query = context.Media
                        .FirstOrDefault(f => f.Id == id);
                    query.InnerText = text;
                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Sets FileInfo, which FetchMediaListDossier shows in place of the computed type. Null and
        /// error handling match UpdateInnerText.
        /// </summary>
        public bool CustomFileInfo(long id, string info)
        {

            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    var query = context.Media
                        .FirstOrDefault(f => f.Id == id);
                    query.FileInfo = info;
                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// DocRoot controls the GetMedia filter, which rows the signature pass treats as roots,
        /// whether GetType skips its non-root PDF labels and whether the title fallback applies.
        /// Error handling matches UpdateInnerText.
        /// </summary>
        public bool DocRootMark(long id, bool mark)
        {
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    var query = context.Media
                        .FirstOrDefault(f => f.Id == id);
                    query.DocRoot = mark;
                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs a raw SQL update on the Media table without going through the change tracker. Its
        /// WHERE clause checks for content type '.XML' and a file name containing ON_NSCHFDOPPOK,
        /// both compared in upper case. Errors are only logged.
        /// </summary>
        public void MarkTitPok()
        {
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    var sql = @"update Media 
                                set DocRoot = 1
                                from media m1
                                where UPPER(m1.contentType) = '.XML' and UPPER(m1.FileName) like '%ON_NSCHFDOPPOK%' ";
                    context.Database.ExecuteSqlCommand(sql);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reverses CopyMedia for one flow: it removes that flow's links that have an
        /// OriginalMediaId and sets IsArchive to false on each flow that links to an original
        /// media.
        /// </summary>
        public bool CancelUnion(long flowId)
        {
            try
            {
                using (var context = RalleRo.Data.DbContextBuilder.Build())
                {
                    // Both queries are deferred. The docs query runs in the foreach below, before
                    // SaveChanges, so the copied links are still in the database when it looks up
                    // which flows hold the original media.
                    var med = context.InterMedia.Include(i => i.Media).Where(w => w.DocFlowId == flowId && w.OriginalMediaId != null);
                    var docs = context.InterMedia.Where(w => med.Any(a => a.OriginalMediaId == w.MediaId))
                        .Select(s => s.DocFlowId);
                    // Only the InterMedia links are removed, and the copied Media rows stay in the
                    // table.
                    context.InterMedia.RemoveRange(med);
                    foreach (var doc in context.DocFlow.Where(a => docs.Contains(a.Id)))
                    {
                        doc.IsArchive = false;
                    }
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
    }
}
