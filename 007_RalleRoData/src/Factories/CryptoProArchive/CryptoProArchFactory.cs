/*
 * Keeps the links between a workflow's media item and an archive package Guid (CpArchDocFlow
 * rows), and the signature files of each package (CpArchMedia rows). Most public methods open
 * their own context through DbContextBuilder.Build and commit with one SaveChanges. The overload
 * of DeleteCpArchiveDoc that takes a context works inside the caller's unit of work instead.
 * Creating a link sets the workflow's IsRiched flag, and deleting links clears it. The static
 * constructor starts a one-time background pass that fills in missing archive timestamps, and sets
 * up a shared memory cache that holds a snapshot of every link with its files.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using NLog;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.General;
using QuasaNex.Core;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.Media;

namespace RalleRo.Data.Factories.CryptoProArchive
{
	public class CryptoProArchFactory : DbFactory
	{
		private readonly Logger _logger = LogManager.GetCurrentClassLogger();
		
		/// <summary>
		/// Shared by all instances and created once in the static constructor. It is capped at 100
		/// MB or 10% of physical memory, and usage is checked every minute.
		/// </summary>
		private static MemoryCache _cache;

		private static List<DocFlowCpArchLink> fetchedCpData;

		public static List<DocFlowCpArchLink> FetchedCpData { get; set; }

		static CryptoProArchFactory()
		{
			FillTimestampsAsync();
			
			_cache = new MemoryCache("RichCache", new System.Collections.Specialized.NameValueCollection
			{
				{"CacheMemoryLimitMegabytes", "100"},
				{"PhysicalMemoryLimitPercentage", "10"},
				{"PollingInterval", "00:01:00"},
			});
		}
		
		/// <summary>
		/// Replaces every existing link for this workflow and media pair, duplicates included, with
		/// one new link. The removal, the insert and the IsRiched change are committed together.
		/// The returned Id is read after SaveChanges.
		/// </summary>
		public long CreateCpaDocFlow(DocFlowCpArchLink docFlow)
        {
            using (var db = DbContextBuilder.Build())
            {
	            var cpArchDocFlow = new CpArchDocFlow
	            {
		            CpArchDocId = docFlow.CpArchDocId,
		            DocFlowId = docFlow.DocFlowId,
		            MediaId = docFlow.MediaId
	            };
	            
	            var itemsToRemove = db.CpArchDocFlow.Where(x => x.DocFlowId == docFlow.DocFlowId && x.MediaId == docFlow.MediaId).ToList();
                db.CpArchDocFlow.RemoveRange(itemsToRemove);
	            db.CpArchDocFlow.Add(cpArchDocFlow);
	            db.DocFlow.FirstOrDefault(f => f.Id == docFlow.DocFlowId).IsRiched = true;
	            db.SaveChanges();

	            return cpArchDocFlow.Id;
            }
        }
        /// <summary>
        /// Returns Guid.Empty when the pair has no link, because FirstOrDefault over a Guid column
        /// yields the default value.
        /// </summary>
        public Guid GetCryptoProIdFromDb(long docFlowId, long mediaId)
        {
            using (var db = DbContextBuilder.Build())
            {
                return db.CpArchDocFlow.Where(row => row.DocFlowId == docFlowId && row.MediaId == mediaId).Select(row => row.CpArchDocId).FirstOrDefault();
            }
        }

        /// <summary>
        /// True when at least one file is stored for the package.
        /// </summary>
        public bool IsExistCpArchMedia(Guid cpArchDocId)
        {
            using (var db = DbContextBuilder.Build())
            {
	            return db.CpArchMedia.Any(row => row.CpArchDocId == cpArchDocId);
            }
        }

        /// <summary>
        /// Unlike CreateCpaDocFlow, this keeps an existing link even if it points to another
        /// package, and it leaves IsRiched untouched.
        /// </summary>
        public void LinkCpArchiveDoc(long docflowId, long mediaId, Guid cpArchDocId)
        {
            using (var db = DbContextBuilder.Build())
            {
	            var link = db.CpArchDocFlow.FirstOrDefault(row => row.DocFlowId == docflowId && row.MediaId == mediaId);
                if (link == null)
                {
                    db.CpArchDocFlow.Add(new CpArchDocFlow { DocFlowId = docflowId, MediaId = mediaId, CpArchDocId = cpArchDocId });
                }

                db.SaveChanges();
            }
        }
        
        /// <summary>
        /// Replaces the package's whole file set. The old rows are removed and the new ones added
        /// in a single SaveChanges, so a failed save keeps the old set. Each file gets a fresh
        /// Guid, a UTC load date and MediaType 1.
        /// </summary>
        public void SaveDocSignatures(Guid cryptoProArchId, List<(string FileName, byte[] FileContent)> list)
        {
	        using (var db = DbContextBuilder.Build())
	        {
		        var cpArchMediaRows = db.CpArchMedia.Where(row => row.CpArchDocId == cryptoProArchId).ToList();
                db.CpArchMedia.RemoveRange(cpArchMediaRows);

                foreach (var tuple in list)
                {
                    var cpArchMedia = new CpArchMedia
                    {
                        Id = Guid.NewGuid(),
                        CpArchDocId = cryptoProArchId,
                        LoadDate = DateTime.UtcNow,
                        MediaName = tuple.FileName,
                        MediaData = tuple.FileContent,
                        MediaType = 1
                    };

                    // Null content or a failed extraction leaves RichTimestamp unset, and the file
                    // is still stored. Such rows are filled in by the background pass that runs
                    // when the type is next initialised.
                    try
                    {
                        if (tuple.FileContent != null)
                        {
                            cpArchMedia.RichTimestamp = BouncyCastleInfo.ExtractArchiveTimestamp(tuple.FileContent).TimeStampInfo.GenTime;
                        }
                    }
                    catch
                    {
                    }

                    db.CpArchMedia.Add(cpArchMedia);
                }

                db.SaveChanges();
	        }
        }

        /// <summary>
        /// Nothing is saved here, so the caller must call SaveChanges on the same context. Every
        /// file of each linked package is removed, even if another workflow also links to that
        /// package.
        /// </summary>
        public void DeleteCpArchiveDoc(SafeKeepEntities db, long docFlowId)
        {
            var links = db.CpArchDocFlow.Where(row => row.DocFlowId == docFlowId).ToList();
            foreach (var link in links)
            {
                var cpArchMediaRows = db.CpArchMedia.Where(row => row.CpArchDocId == link.CpArchDocId).ToList();
                db.CpArchMedia.RemoveRange(cpArchMediaRows);
                db.CpArchDocFlow.Remove(link);
            }
            db.DocFlow.FirstOrDefault(f => f.Id == docFlowId).IsRiched = false;
        }

        /// <summary>
        /// Works from the package side: every link to this Guid is removed along with the package's
        /// files.
        /// </summary>
        public void DeleteCpArchiveDoc(Guid cpArchDocId)
        {
	        using (var db = DbContextBuilder.Build())
	        {
                var links = db.CpArchDocFlow.Where(row => row.CpArchDocId == cpArchDocId).ToList();
                foreach (var link in links)
                {
                    var cpArchMediaRows = db.CpArchMedia.Where(row => row.CpArchDocId == link.CpArchDocId).ToList();
                    db.CpArchMedia.RemoveRange(cpArchMediaRows);
                    db.CpArchDocFlow.Remove(link);
                }
                // Every workflow that pointed to the package has its IsRiched flag cleared; a Guid
                // with no links changes nothing.
                foreach (var docFlowId in links.Select(s => s.DocFlowId).Distinct())
                {
                    db.DocFlow.FirstOrDefault(f => f.Id == docFlowId).IsRiched = false;
                }
                db.SaveChanges();
	        }
        }

        /// <summary>
        /// Returns name and content pairs in the order the query yields them. An unknown Guid gives
        /// an empty list.
        /// </summary>
        public List<(string FileName, byte[] FileData)> FetchCpArchSigns(Guid cpArchDocId)
        {
	        var list = new List<(string FileName, byte[] FileData)>();
	        using (var db = DbContextBuilder.Build())
	        {
		        foreach (var row in db.CpArchMedia.Where(row => row.CpArchDocId == cpArchDocId))
		        {
                    list.Add((row.MediaName, row.MediaData));
                }
	        }
	        return list;
        }

        /// <summary>
        /// Loads every link in the database, each with all of its package's files, into memory.
        /// </summary>
        private static List<DocFlowCpArchLink> FetchCpData()
        {
            try
            {
	            using (var db = DbContextBuilder.Build())
	            {
		            var list = new List<DocFlowCpArchLink>();
                    // The group join gives each link one row with all its package's files, and links
                    // without files still produce a row.
                    var temp = db.CpArchDocFlow
                        .GroupJoin(db.CpArchMedia, doc => doc.CpArchDocId, med => med.CpArchDocId, (doc, med) => new { doc, med })
                        .Select(a => new
                            {
                                D = a.doc,
                                M = a.med
                            });

                    var locker = new Object();
                    // The rows are turned into objects in parallel. List is not thread-safe, so
                    // each add takes the lock, and the order of the result differs from run to
                    // run.
                    temp.AsParallel().ForAll(fa =>
                    {
                        var linkDoc = new DocFlowCpArchLink
                        {
                            Id = fa.D.Id,
                            DocFlowId = fa.D.DocFlowId,
                            CpArchDocId = fa.D.CpArchDocId,
                            MediaId = fa.D.MediaId,
                        };

                        foreach (var m in fa.M)
                        {
                            linkDoc.RichardList.Add((m.MediaName, m.MediaData));
                        }

                        lock (locker)
                        {
                            list.Add(linkDoc);
                        }
                    });

                    return list;
	            }
            }
            catch (Exception ex)
            {
                NLog.LogManager.
                    GetCurrentClassLogger().Error(ex);

                // Any error is logged and an empty list is returned, so callers cannot tell a
                // failure apart from having no data.
                return new List<DocFlowCpArchLink>();
            }
        }

        private static List<DocFlowCpArchLink> FetchCpDataCache()
        {
            // Serves the snapshot under one fixed key until it expires or is evicted for memory
            // pressure.
            if (_cache.Get("RichCache") is List<DocFlowCpArchLink> cachedData)
            {
                return cachedData;
            }

            cachedData = FetchCpData();
            // 600,000 ms gives an absolute lifetime of 10 minutes from insertion, however often
            // the entry is read. An empty list from a failed load is cached for that same period.
            var policy = new CacheItemPolicy()
            {
                AbsoluteExpiration = DateTime.Now.AddMilliseconds(600_000d)
            };
            // When two callers miss the cache at the same time, each runs the full load. Add keeps
            // whichever entry arrived first, but each caller returns its own list.
            _cache.Add("RichCache", cachedData, policy);

            return cachedData;
        }
        
        /// <summary>
        /// Runs once per process on the thread pool and does not block type initialisation.
        /// </summary>
        private static void FillTimestampsAsync()
        {
            Task.Run(() =>
            {
                try
                {
                    using (var db = DbContextBuilder.Build())
                    {
                        // Rows stored without a timestamp are parsed again here.
                        var cpArchMedias = db.CpArchMedia.Where(w => w.RichTimestamp == null);
                        foreach (var cpArchMedia in cpArchMedias)
                        {
                            // An exception on any row skips SaveChanges, so none of the timestamps
                            // from that pass are kept. The exception is swallowed.
                            cpArchMedia.RichTimestamp = BouncyCastleInfo.ExtractArchiveTimestamp(cpArchMedia.MediaData).TimeStampInfo.GenTime;
                        }

                        // SaveChanges returns the number of rows written, which is then logged.
                        int count = db.SaveChanges();
                        NLog.LogManager.GetCurrentClassLogger().Info($"Обновлены таймстампы CpArchMedia {count} строк.");
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Links up to 1000 Diadoc workflows, each to a new random package Guid and its first media
        /// whose content type, after the leading dot is trimmed and the text lower-cased, appears
        /// in DigSignatureExtention.
        /// </summary>
        private void SetFakeData()
        {
	        try
	        {
		        using (var db = DbContextBuilder.Build())
                {
                    var diadocFlows = db.DocFlow.OfType<DiadocFlow>().Take(1000);
			        foreach (var diadocFlow in diadocFlows)
			        {
				        var mediaWithSign = new MediaFactory().GetMedia(diadocFlow.Id)
					        .FirstOrDefault(f => Constants.DigSignatureExtention.Contains(f.ContentType.TrimStart('.').ToLower()))?.Id;

				        var cpArchDocId = Guid.NewGuid();

				        var cpArchDocFlow = new CpArchDocFlow()
				        {
					        DocFlowId = diadocFlow.Id,
					        CpArchDocId = cpArchDocId,
					        MediaId = mediaWithSign.Value,
				        };

				        db.CpArchDocFlow.Add(cpArchDocFlow);
				        db.SaveChanges();
			        }
		        }
	        }
	        catch (Exception e)
	        {
		        _logger.Error(e);
	        }
        }
	}
}
