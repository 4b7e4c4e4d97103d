/*
 * Stores scanned-document flows (ScanFlow entities kept in the DocFlow set) and their attached
 * media. Each method builds and disposes its own context through DbContextBuilder, so calls share
 * nothing but the database. SetScanFlow saves the flow first to obtain its Id, then hands a single
 * supplied media row to CreateScanFlowMedia, which adds a Media and an InterMedia link to that Id.
 * Reads map entity fields back into ScanFlowRow objects and parse the stored direction text back
 * into ScanDocumentDirection. RemoveScanFlow deletes metadata, links and linked media before the
 * flow itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;


namespace RalleRo.Data.Factories.FactFlows
{
	public class ScanFlowFactories : DbFactory
	{	    
		/// <summary>
		/// Создаёт вход
		/// </summary>
		public long SetScanFlow(ScanFlowRow row)
		{
			// Stays 0 when anything throws or the media insert fails; in the latter case the flow
			// row has already been saved.
			long result = 0;
			try
			{
				using (var db = DbContextBuilder.Build())
				{
					var scanFlow = new ScanFlow()
					{
						LoadDate = DateTime.Now,
					};

					scanFlow.Name = row.Name ?? string.Empty;
					scanFlow.Note = row.Note ?? string.Empty;
					scanFlow.CloseDate = row.SignDate;
					scanFlow.Placement = row.Placement;
					// An id of 0 is treated as absent and stored as null.
					scanFlow.OrganiztionId = row.OrganizationId == 0 ? null : row.OrganizationId;
					scanFlow.CounteragentId = row.CounteragentId == 0 ? null : row.CounteragentId;
					scanFlow.Scheme = row.Scheme;
					scanFlow.FlowType = 0;
					scanFlow.DocFlowDate = row.DocDate;
					scanFlow.ScanType = row.ScanType;
					scanFlow.DocDate = row.DocDate;
					scanFlow.DocNum = row.DocNum;
					scanFlow.DocTypeId = row.DocTypeId;
					// Stores the member name as text; an undefined value gives null, which the
					// readers parse back as "None".
					scanFlow.Direction = System.Enum.GetName(typeof(ScanDocumentDirection), row.Direction);
					scanFlow.Verification = row.Verification;
					scanFlow.StorageDate = row.StorageDate;
					scanFlow.DepartamentId = row.DepartamentId;
					scanFlow.IsArchive = row.IsArchive;
					scanFlow.StorageReason = row.StorageReason;
					scanFlow.DocFunction = row.DocFunction;

					var flow = scanFlow;
					db.DocFlow.Add(flow);
					// Saving here assigns flow.Id, which the media link below needs.
					db.SaveChanges();

					// Media is attached only when exactly one item is supplied; with zero or
					// several items none are created here.
					if (row.ListMedia.Count == 1)
					{
						var media = row.ListMedia.First();
						if (CreateScanFlowMedia(flow.Id, media) == 0)
						{
							return result;
						}
					}

					result = flow.Id;
				}
			}
			catch (Exception ex)
			{
				// The exception is logged with the organization and counteragent ids, and 0 is
				// returned.
				Logger.Error(ex, $"Ido{row.OrganizationId} Idc{row.CounteragentId}");
			}

			return result;
		}

		public bool UpdateScanFlow(ScanFlowRow row)
		{
			using (var db = DbContextBuilder.Build())
			{
				var flow = db.DocFlow.OfType<ScanFlow>().FirstOrDefault(f => f.Id == row.Id);
				if (row.CounteragentId == 0)
				{
					// Changes the caller's row, so the zero is replaced by null after the call as
					// well.
					row.CounteragentId = null;
				}

				if (flow != null)
				{
					// Name is copied as given, null included, while Note is replaced by an empty
					// string when null.
					flow.Name = row.Name;
					flow.Note = row.Note ?? string.Empty;
					flow.CloseDate = row.SignDate;
					flow.Placement = row.Placement;
					flow.OrganiztionId = row.OrganizationId == 0 ? null : row.OrganizationId;
					flow.CounteragentId = row.CounteragentId == 0 ? null : row.CounteragentId;
					flow.Scheme = row.Scheme;
					flow.DocFlowDate = row.DocDate;
					flow.DocNum = row.DocNum;
					flow.DocDate = row.DocDate;
					flow.DocTypeId = row.DocTypeId;
					flow.Direction = System.Enum.GetName(typeof(ScanDocumentDirection), row.Direction);
					flow.Verification = row.Verification;
					flow.StorageDate = row.StorageDate;
					flow.DepartamentId = row.DepartamentId;
					flow.IsArchive = row.IsArchive;
					flow.StorageReason = row.StorageReason;
					flow.DocFunction = row.DocFunction;
				}

				// Returns false both when no flow has this id and when no property value actually
				// changed.
				return db.SaveChanges() != 0;
			}
		}

		/// <summary>
		/// Извлекает данные о потоке
		/// </summary>
		public ScanFlowRow GetScanFlow(long id)
		{
			// An unknown id yields this default row rather than null.
			var ff = new ScanFlowRow();
			using (var db = DbContextBuilder.Build())
			{
				var scanFlow = db.DocFlow.OfType<ScanFlow>().FirstOrDefault(f => f.Id == id);

				if (scanFlow != null)
				{
					ff.Name = scanFlow.Name;
					ff.Note = scanFlow.Note ?? string.Empty;
					ff.SignDate = scanFlow.CloseDate;
					ff.Id = scanFlow.Id;
					ff.Placement = scanFlow.Placement;
					ff.OrganizationId = scanFlow.OrganiztionId;
					ff.CounteragentId = scanFlow.CounteragentId;
					ff.Scheme = scanFlow.Scheme;
					ff.ScanType = scanFlow.ScanType;
					ff.DocNum = scanFlow.DocNum;
					ff.DocDate = scanFlow.DocDate;
					ff.DocTypeId = scanFlow.DocTypeId;
					// Enum.Parse throws if the stored text is not a member name of
					// ScanDocumentDirection.
					ff.Direction = (ScanDocumentDirection) Enum.Parse(typeof(ScanDocumentDirection), scanFlow.Direction ?? "None");
					ff.IsArchive = scanFlow.IsArchive;
					ff.StorageReason = scanFlow.StorageReason;
					ff.Verification = scanFlow.Verification;
					ff.StorageDate = scanFlow.StorageDate;
					ff.DepartamentId = scanFlow.DepartamentId;
					ff.DocFunction = scanFlow.DocFunction;
				}
			}

			return ff;
		}

		public bool RemoveScanFlow(long scanflowId)
		{
			try
			{
				using (var db = DbContextBuilder.Build())
				{
					var flow = db.DocFlow.OfType<ScanFlow>().FirstOrDefault(f => f.Id == scanflowId);
					// These queries are deferred; the media query still finds the links because
					// RemoveRange runs it before SaveChanges deletes them.
					var inters = db.InterMedia.Where(w => w.DocFlowId == scanflowId);
					var media = db.Media.Where(w => inters.Select(s => s.MediaId).Contains(w.Id));
					var metadata = db.DocFlowMetadata.Where(w => w.FlowDocId == scanflowId);
					db.DocFlowMetadata.RemoveRange(metadata);
					db.InterMedia.RemoveRange(inters);
					db.Media.RemoveRange(media);
					// If no flow has this id, Remove is given null and throws; the catch logs it
					// and returns false.
					db.DocFlow.Remove(flow);
					bool result = db.SaveChanges() > 0;
					// A second pass removes any metadata still present for the flow after the
					// first save; its outcome does not affect the returned value.
					var flowregmetadata = db.DocFlowMetadata.Where(w => w.FlowDocId == scanflowId);
					db.DocFlowMetadata.RemoveRange(flowregmetadata);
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
		/// Извлекает список потоков сканирования
		/// </summary>
		public ScanFlowList FetchScanFlowList()
		{
			var list = new ScanFlowList();
			using (var db = DbContextBuilder.Build())
			{
				// Counts each flow's media links inside the same query, giving FileCount.
				var dd = from d in db.DocFlow.OfType<ScanFlow>()
					let inter = db.InterMedia.Where(i => i.DocFlowId == d.Id).Select(i => i.Id).Count()
					select new {d, inter};

				var s = dd.ToList();

				foreach (var f in s)
				{
					list.Add(new ScanFlowRow()
					{	
						SignDate = f.d.CloseDate,
						Id = f.d.Id,
						Name = f.d.Name,
						Note = f.d.Note,
						FileCount = f.inter,
						Placement = f.d.Placement,
						OrganizationId = f.d.OrganiztionId,
						Scheme = f.d.Scheme,
						ScanType = f.d.ScanType,
						DocNum = f.d.DocNum,
						DocDate = f.d.DocDate,
						DocTypeId = f.d.DocTypeId,
						Direction = (ScanDocumentDirection)Enum.Parse(typeof(ScanDocumentDirection), f.d.Direction ?? "None"),
						Verification = f.d.Verification,
						StorageDate = f.d.StorageDate,
						DepartamentId = f.d.DepartamentId,
						DocFunction = f.d.DocFunction

					});
				}
			}

			return list;
		}

		public string GetDocumentInnerText(long id)
		{
			var result = string.Empty;
			using (var db = DbContextBuilder.Build())
			{
				// Keeps only root media of this flow that have non-empty text.
				var medias = db.Media.Join(db.InterMedia, media => media.Id, inter => inter.MediaId,
					(media, inter) => new {media, inter})
					.Where(h => (h.inter.DocFlowId == id) && (!string.IsNullOrEmpty(h.media.InnerText)) &&
					            (h.media.DocRoot == true)).Select(h => h.media.InnerText);

				foreach (var m in medias)
				{
					// Each text is followed by a space, so "a" and "b" give "a b "; no matches
					// give an empty string.
					result += m + " ";
				}
			}

			return result;
		}

		public long CreateScanFlowMedia(long scanFlowId, MediaRow row)
		{
			long result = 0;
			try
			{
				using (var db = DbContextBuilder.Build())
				{
					// Each media gets a fresh Guid; a null InnerText is stored as an empty string.
					var media = new Media()
					{
					    guides = Guid.NewGuid(),
						FileName = row.FileName,
						contentType = row.ContentType,
						stream = row.Stream,
						InnerText = row.InnerText ?? string.Empty,
						DocRoot = row.DocRoot
					};

					var dbMedia = db.Media.Add(media);

					// The link refers to the media object rather than an id, so both rows are
					// inserted in one SaveChanges and the link receives the generated media id.
					var newInter = new InterMedia()
					{
						Media = dbMedia,
						DocFlowId = scanFlowId,
					};

					db.InterMedia.Add(newInter);

					if (db.SaveChanges() > 0)
						{
							result = media.Id;
						}
				}
			}
			catch (DbEntityValidationException ex)
			{
			    // Validation failures are logged and 0 is returned; all other exceptions propagate
			    // to the caller.
			    Logger.Error(EntityValidationErrorsHandler(ex));
			}
			catch (Exception)
			{
				throw;
			}

			return result;
		}

		/// <summary>
		/// Извлекает данные Media по id потока
		/// </summary>
		public long[] GetScanFlowMediaId(int scanflowId)
		{
			using (var db = DbContextBuilder.Build())
			{
				// Returns the ids of every media linked to the flow, or an empty array.
				var medias = (from m in db.InterMedia
						where m.DocFlowId == scanflowId
						select m.MediaId).ToArray();

				return medias;
			}
		}

		public bool SetDossierScheme(long dossierId, string scheme)
		{
			using (var db = DbContextBuilder.Build())
			{
				// Looks in all of DocFlow rather than only ScanFlow rows; an unknown id or an
				// unchanged scheme returns false.
				var dd = db.DocFlow.FirstOrDefault(f => f.Id == dossierId);
				if (dd != null) dd.Scheme = scheme;

				return db.SaveChanges() > 0;
			}
		}

		public string GetDossierScheme(int dossierId, string scheme)
		{
			using (var db = DbContextBuilder.Build())
			{
				// The id must exist, because dd is dereferenced without a null check.
				var dd = db.DocFlow.FirstOrDefault(f => f.Id == dossierId);

				return dd.Scheme;
			}
		}
	}
}
