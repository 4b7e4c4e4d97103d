/*
 * Stores documents received through Diadoc as DiadocFlow rows, with their metadata key/value rows
 * and their media attachments linked through InterMedia rows, and reads them back in several
 * shapes. Each method builds its own context with DbContextBuilder.Build() and disposes it before
 * returning, so no tracked entities are shared between calls; only CleanAll and the static tables
 * keep state on the class. A document enters through SetDiadocFlow and is synced later through
 * TestDocument, GetEntities and UpdateDiadocFlow. Users edit it through UpdateDiadocDoc, which
 * also returns a text of the changes, and RemoveDiadocFlow deletes it with its dependent rows.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Text;
using System.Data.Entity;
using System.Data.SqlClient;
using RalleRo.Data.Factories.TreeView;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.CryptoProArchive;

namespace RalleRo.Data.Factories.FactFlows
{
	public class DiadocFlowFactory : DbFactory
	{
		public DiadocFlowFactory() : base()
		{
		}

		// признак полной очистки документа
		// без проверки, включен ли док в портфели и акты УДХ
		public bool CleanAll { get; set; }

		public DiadocFlowFactory(string connectionString)
			: base(connectionString)
		{
		}

		/// <summary>
		/// Inserts the flow, then its metadata, then its media, and returns the new flow Id. The
		/// first SaveChanges must run before the metadata loop, because DocFlowId is taken from
		/// savededDflow.Id, which holds the generated key only after the insert. DocFlowDate is
		/// computed while the object is built, before anything is saved, so an unparsable
		/// DocumentDate throws from DateTime.Parse and no rows are written.
		/// </summary>
		public long SetDiadocFlow(DiadocRow diadocRow)
		{
			long res;
			using (var context = DbContextBuilder.Build())
			{
				var docFlow = new DiadocFlow
				{
					XmlData = diadocRow.XmlContent,
					Type = diadocRow.DocumentType,
					Status = diadocRow.Status,
					StatusRus = diadocRow.StatusRus,
					Direction = diadocRow.Direction,
					Filename = diadocRow.Filename,
					PathURL = diadocRow.PathURL,
					Timestamp = diadocRow.Timestamp,
					DocumentNumber = diadocRow.DocumentNumber,
					DocumentDate = diadocRow.DocumentDate,
					Folder = diadocRow.Folder,
					LoadDate = DateTime.Now,
					LoadUserId = RalleRo.Data.Factories.Security.SecContext.Obj.CurrentUser?.UserId, // none when loaded through ClientEdoCom (no one signed in)
					CounteragentBoxId = diadocRow.CounteragentBoxId,
					DepartmentId = diadocRow.DepartmentId, // переносим значение из интеграции
					EntityId = diadocRow.EntityId,
					FlowType = 1,
					FromDepartmentId = diadocRow.FromDepartmentId,
					ToDepartmentId = diadocRow.ToDepartmentId,
					Function = diadocRow.Function,
					MessageId = diadocRow.MessageId,
					LastModificationTimestamp = diadocRow.LastModificationTimestamp,
					SendTimestamp = diadocRow.SendTimestamp,
					Title = diadocRow.Title,
					PacketId = diadocRow.PacketId,
					TypeNamedId = diadocRow.TypeNamedId,
					Version = diadocRow.Version,
					DocFlowDate = string.IsNullOrEmpty(diadocRow.DocumentDate) ? diadocRow.SendTimestamp : DateTime.Parse(diadocRow.DocumentDate),
					PowerOfAttorneyStatus = diadocRow.PowerOfAttorneyStatus,
					HasMRPoA = diadocRow.HasMRPoA
				};
				var savededDflow = context.DocFlow.Add(docFlow);

				// Set before the first SaveChanges so both keys go into the insert itself.
				savededDflow.OrganiztionId = diadocRow.OrganizationId;
				savededDflow.CounteragentId = diadocRow.CounteragentId;

				context.SaveChanges();

				// Each key/value pair of the row's Metadata becomes one row tagged with Kind
				// "Metadata"; the key goes into the Kay column.
				foreach (var item in diadocRow.Metadata)
				{
					context.DiadocFlowMetadata.Add(new DiadocFlowMetadata
					{
						DocFlowId = savededDflow.Id,
						Kind = "Metadata",
						Kay = item.Key,
						Value = item.Value
					});
				}

				context.SaveChanges();
				// Each attachment gets a fresh Guid and one InterMedia link to this flow, and each
				// pair is saved before the next attachment is added.
				foreach (var media in diadocRow.ListMedia)
				{
					var savedMedia = context.Media.Add(new Media
					{
						guides = Guid.NewGuid(),
						FileName = media.FileName,
						contentType = media.ContentType,
						blob = media.Blob,
						stream = media.Stream,
						InnerText = media.InnerText,
						DocRoot = media.DocRoot
					});
					context.InterMedia.Add(new InterMedia
					{
						DocFlowId = savededDflow.Id,
						MediaId = savedMedia.Id
					});
					context.SaveChanges();
				}
				context.SaveChanges();

				res = savededDflow.Id;
			}
			return res;
		}

		/// <summary>
		/// Matches the stored flow by the pair EntityId and CounteragentBoxId. It refreshes status,
		/// power-of-attorney, packet and date fields and returns the flow Id, or 0 when no flow
		/// matches and nothing is written.
		/// </summary>
		public long UpdateDiadocFlow(DiadocRow item)
		{
			long res = 0;
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				DiadocFlow docFlow = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(w => (w.EntityId == item.EntityId) && (w.CounteragentBoxId == item.CounteragentBoxId));
				if (docFlow != null)
				{
					docFlow.Status = item.Status;
					docFlow.StatusRus = item.StatusRus;
					// если документ уже меняли отделение в QuasaNex, сохраняем это значение, в противном случае
					docFlow.DepartmentId = item.IsModificated == true ? docFlow.DepartmentId : item.DepartmentId;
					docFlow.LastModificationTimestamp = item.LastModificationTimestamp;
					docFlow.PowerOfAttorneyStatus = item.PowerOfAttorneyStatus;
					docFlow.HasMRPoA = item.HasMRPoA;
					docFlow.PacketId = item.PacketId;
					docFlow.DocumentDate = item.DocumentDate;

					context.SaveChanges();
					res = docFlow.Id;
				}
			}
			return res;
		}

		/// <summary>
		/// Applies a manual edit to the flow with the given Id. Only non-empty fields overwrite
		/// stored values, so an empty string never clears a field. Returns 0 and an empty
		/// changeText when the Id is not found.
		/// </summary>
		public long UpdateDiadocDoc(DiadocUpdateRow item, out string changeText)
		{
			long res = 0;
			changeText = string.Empty;
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				DiadocFlow docFlow = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(w => w.Id == item.Id);
				if (docFlow != null)
				{
					if (!string.IsNullOrEmpty(item.DocumentNumber))
					{
						docFlow.DocumentNumber  = item.DocumentNumber;
					}
					if (!string.IsNullOrEmpty(item.DocumentDate))
					{
						docFlow.DocumentDate = item.DocumentDate;
					}
					if (!string.IsNullOrEmpty(item.Title))
					{
						docFlow.Title = item.Title;
					}
					if (!string.IsNullOrEmpty(item.DepartamentGuid))
					{
						docFlow.DepartmentId = item.DepartamentGuid;
						// A department set by hand marks the flow as modified; GetDiadocFlowList
						// reports this flag as IsModificated.
						docFlow.IsModificated = true;
					}
					// Must run before SaveChanges, because saving makes the original values equal
					// to the current ones and the text would come out empty. For example, changing
					// the number from 12 to 12a yields "Номер c (12) на (12a); ".
					changeText = ChangeTrackerText(context.ChangeTracker.Entries());
					context.SaveChanges();
					res = docFlow.Id;
				}
			}
			return res;
		}

		/// <summary>
		/// Deletes the flow together with its tags, both metadata tables, media, media links,
		/// power-of-attorney rows, nomenclature history, certificates, association links and
		/// CryptoPro archive entries. Every removal is only marked until the single SaveChanges at
		/// the end. Any exception is logged, its message is stored in ErrorMessage and false is
		/// returned.
		/// </summary>
		public bool RemoveDiadocFlow(long dflowId)
		{
			bool result = false;
			try
			{
				using (SafeKeepEntities context = DbContextBuilder.Build())
				{
					DiadocFlow qw = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(f => f.Id == dflowId);
					var intermedia = context.InterMedia.Where(w => w.DocFlowId == dflowId);
					// Selects the media through the link table inside one query, so the media set
					// is found even though the links are marked for removal in the same unit.
					IQueryable<Media> media = context.Media.Where(m => context.InterMedia.Where(w => w.DocFlowId == dflowId).Select(s => s.MediaId).Contains(m.Id));
					IQueryable<DiadocFlowMetadata> df_md = context.DiadocFlowMetadata.Where(w => w.DocFlowId == dflowId);
					IQueryable<DocFlowMetadata> md = context.DocFlowMetadata.Where(w => w.FlowDocId == dflowId);
					IQueryable<TagRelDocument> tg = context.TagRelDocument.Where(t => t.DocFlowId == dflowId);
					
					context.TagRelDocument.RemoveRange(tg);
					context.DiadocFlowMetadata.RemoveRange(df_md);
					context.DocFlowMetadata.RemoveRange(md);
					context.DocFlow.Remove(qw);
					context.Media.RemoveRange(media);
					context.InterMedia.RemoveRange(intermedia);
					context.DocFlowMRPoA.RemoveRange(context.DocFlowMRPoA.Where(w => w.DocflowId == dflowId));
					context.NomenclatureStory.RemoveRange(context.NomenclatureStory.Where(w => w.DocFlowId == dflowId));
					context.DocflowCertificate.RemoveRange(context.DocflowCertificate.Where(w => w.DocflowId == dflowId));
					context.AssociationDocFlowRel.RemoveRange(context.AssociationDocFlowRel.Where(w => w.DocFlowId == dflowId));
					// Receives this context instead of building its own.
					new CryptoProArchFactory().DeleteCpArchiveDoc(context, qw.Id);
					// With CleanAll set, links to removal acts are deleted as well and no check is
					// made. Otherwise the method throws when the flow belongs to a portfolio or to
					// a removal act. Because the throw comes before SaveChanges, all the removals
					// marked above are discarded with the context.
					if (CleanAll)
					{
						var ardoc = context.ArchiveInterDoc.Where(w => w.DocFlowId == dflowId);
						context.ArchiveInterDoc.RemoveRange(ardoc);
					}
					else
					{
						// проверим наличие в составе портфелей
						if (SchemeFactory.GetDocumentIds().Any(a => a == dflowId))
							throw new Exception($"Документ {qw.Title} включен в состав одного или нескольких портфелей");
						// проверим наличие в акте удаления
						if (context.ArchiveInterDoc.Any(a => a.DocFlowId == dflowId))
							throw new Exception($"Документ {qw.Title} включен в акт удаления документов, не подлежащих хранению");
					}
					// True only when at least one row was actually written.
					result = context.SaveChanges() > 0;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				ErrorMessage = ex.Message;
			}
			return result;
		}

		public List<DiadocMinimal> GetMinimalDiadocFlowList(long[] ids)
		{
			List<DiadocMinimal> dm = new List<DiadocMinimal>();
			// Builds one DiadocMinimal per stored flow whose Id is in ids; ids that match no flow
			// are simply left out of the result.
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				SubjectDiadocFactory sdf = new SubjectDiadocFactory();
				context.Subjects.Include(i => i.Subjects_DiadocOrg).ToList();

				foreach (DiadocFlow flow in context.DocFlow.OfType<DiadocFlow>().Where(w => ids.Contains(w.Id)).ToList())
				{
					DiadocMinimal tmp = new DiadocMinimal()
					{
						FlowId = flow.Id,
						DiadocMessageId = flow.MessageId,
						DiadocEntityId = flow.EntityId,
						DeparmentId = flow.DepartmentId
					};
					// The int cast requires OrganiztionId to have a value; the counteragent is
					// resolved by its box id instead.
					tmp.DiadocOrg = sdf.GetDiadocSubject((int)flow.OrganiztionId);
					tmp.DiadocCounteragent = sdf.GetDiadocSubject(flow.CounteragentBoxId);
					dm.Add(tmp);
				}
			}
			return dm;
		}

		/// <summary>
		/// Replaces all attachments of a document with mediaList. The links are removed and saved
		/// before their media, so no link still points at a media row when that row is deleted.
		/// Each SaveChanges commits on its own, so if an insert later fails, the old attachments
		/// are already gone and the method returns false.
		/// </summary>
		public bool DiadocMediaRewrite(long docId, MediaList mediaList)
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				try
				{
					// найти все интерсвязки документа
					List<InterMedia> tmpInter = context.InterMedia.Where(w => w.DocFlowId == docId).ToList();
					// иайти все медиавложения документа
					List<Media> oldMedia = context.Media.Join(context.InterMedia, m => m.Id, inter => inter.MediaId, (m,inter) => new {m,inter}).Where(w => w.inter.DocFlowId == docId).Select(s=>s.m).ToList();
					// удалаяем интерсвязки
					foreach (InterMedia d in tmpInter)
						context.InterMedia.Remove(d);
					context.SaveChanges();
					// удаляем вложения
					foreach (Media d in oldMedia)
						context.Media.Remove(d);
					context.SaveChanges();

					// New attachments are added the same way as in SetDiadocFlow: a fresh Guid,
					// one link to docId, and a save for each pair.
					foreach (MediaRow media in mediaList)
					{
						var savedMedia = context.Media.Add(new Media
						{
							guides = Guid.NewGuid(),
							FileName = media.FileName,
							contentType = media.ContentType,
							blob = media.Blob,
							stream = media.Stream,
							InnerText = media.InnerText,
							DocRoot = media.DocRoot
						});
						context.InterMedia.Add(new InterMedia
						{
							DocFlowId = docId,
							MediaId = savedMedia.Id
						});
						context.SaveChanges();
					}
					context.SaveChanges();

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
		/// Тестирование документа на наличие в таблице по идентификаторам организации и контерагенту
		/// </summary>
		/// <param name="diadocEntity"></param>
		/// <param name="counteragentBoxId"></param>
		/// <param name="messageId"></param>
		/// <returns></returns>
		public (DiadocDocumentPresence Res, DateTime? modi) TestDocument(string diadocEntity, string counteragentBoxId, string messageId)
		{
			// SingleOrDefault throws InvalidOperationException when more than one flow has the
			// same entity, box and message triple, and that case is reported as Multi. Any other
			// exception gives Error, no match gives None, and a single match gives Presence with
			// its last modification time for the caller to compare.
			try
			{
				using (SafeKeepEntities context = DbContextBuilder.Build())
				{
					DiadocFlow item = context.DocFlow.OfType<DiadocFlow>().SingleOrDefault(a => a.EntityId == diadocEntity && a.CounteragentBoxId == counteragentBoxId && a.MessageId == messageId);

					if (item == null)
					{
						return (DiadocDocumentPresence.None, null);
					}
					else
					{
						return (DiadocDocumentPresence.Presence, item.LastModificationTimestamp);
					}
				}
			}
			catch (InvalidOperationException ex)
			{
				Logger.Error(ex.Message);
				return (DiadocDocumentPresence.Multi, null);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
				return (DiadocDocumentPresence.Error, null);
			}
		}

		/// <summary>
		/// A flow counts as finished when Status is Success or Error, or when StatusRus equals the
		/// Russian "finished" text; these are the same values as in StatusFinished and
		/// StatusRusFinished. item must not be null.
		/// </summary>
		public static bool IsFlowFinished(DiadocFlow item)
		{
			bool yes = false;

			if (item.Status == "Success" || item.Status == "Error") yes = true;
			else if (item.StatusRus == "Документооборот завершен") yes = true;
			return yes;
		}

		/// <summary>
		/// Matches on EntityId alone, whatever the box or message.
		/// </summary>
		public bool IsExistsEntity(string entityId)
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				return context.DocFlow.OfType<DiadocFlow>().Any(a => a.EntityId == entityId);
			}
		}

		/// <summary>
		/// A message id shared by several flows gives several tuples, and an id with no flow gives
		/// none. The Contains call is run by the database as a list filter.
		/// </summary>
		public List<(string EntityId, string MessageId, DateTime? LastModiTime)> GetEntities(string[] messageIds)
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				List<(string EntityId, string MessageId, DateTime? LastModiTime)> lst = new List<(string EntityId, string MessageId, DateTime? LastModiTime)>();
				foreach (var item in context.DocFlow.OfType<DiadocFlow>().Where(w => messageIds.Contains(w.MessageId)).Select(s => new {s.EntityId, s.MessageId, s.LastModificationTimestamp}).ToList())
					lst.Add((item.EntityId, item.MessageId, item.LastModificationTimestamp));
				return lst;
			}
		}

		public static List<string> GetDiadocStatusList()
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// Distinct Russian status texts over all Diadoc flows, which can include null.
				return context.DocFlow.OfType<DiadocFlow>().Select(s => s.StatusRus).Distinct().ToList();
			}
		}

		public DateTime? GetLastTime(string boxId)
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// Finds the organization whose first DiadocBox has this BoxId; other boxes of the
				// same organization are not compared. The Max over the nullable timestamp comes
				// back as null when no flow matches.
				int? orgId = context.Subjects_DiadocOrg.Include(i => i.DiadocBoxes).FirstOrDefault(f => f.DiadocBoxes.FirstOrDefault().BoxId == boxId)?.SubjectId;
				return context.DocFlow.OfType<DiadocFlow>().Where(w => w.OrganiztionId == orgId).Max(m => m.LastModificationTimestamp);
			}
		}

		/// <summary>
		/// Writes the same name to both Type and TypeNamedId. Returns false when SaveChanges writes
		/// nothing, for example when the name is unchanged.
		/// </summary>
		public bool ChangeDiadocDocType(long docId, string typeName)
		{
			bool res = true;
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				var item = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(w => w.Id == docId);
				item.Type = typeName;
				item.TypeNamedId = typeName;
				res = context.SaveChanges() > 0;
			}
			return res;
		}

		/// <summary>
		/// Both bounds are inclusive on the calendar date, because SendTimestamp is truncated
		/// first: with dt1 = dt2, a document sent late that same day still matches. The inner join
		/// on CounteragentId leaves out flows with no matching counteragent subject. Guid takes the
		/// last 36 characters of PathURL, the length of a hyphenated GUID string, and LoadDate
		/// falls back to the current time when it is empty.
		/// </summary>
		public List<DiadocCollation> GetDiadocCollationListByDateDirection(DateTime dt1, DateTime dt2, DocumentRoute direction = DocumentRoute.Inbound)
		{
			var lst = new List<DiadocCollation>();
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				lst = context.DocFlow.OfType<DiadocFlow>()
					.Join(context.Subjects, df => df.CounteragentId, s => s.Id, (df, s) => new { df, s })
					.Where(w =>
						DbFunctions.TruncateTime(w.df.SendTimestamp) >= dt1
						&& DbFunctions.TruncateTime(w.df.SendTimestamp) <= dt2
						&& w.df.Direction == (direction == DocumentRoute.Inbound ? "Inbound" : "Outbound")
					)
					.Select(df => new DiadocCollation
					{
						FlowId = df.df.Id,
						Title = df.df.Title,
						LoadDate = df.df.LoadDate.HasValue ? df.df.LoadDate.Value : DateTime.Now,
						Guid = df.df.PathURL.Substring(df.df.PathURL.Length - 36, 36),
						Type = df.df.Type,
						Filename = df.df.Filename,
						StatusRus = df.df.StatusRus,
						OrgName = df.s.Short_Name
					}).ToList();
			}
			return lst;
		}

		public DiadocCollation GetDiadocCollationById(long idFlow)
		{
			DiadocCollation coll = null;
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// Uses the same join and projection as the date list; returns null when the Id is
				// unknown or the flow has no matching counteragent.
				coll = context.DocFlow.OfType<DiadocFlow>()
					.Join(context.Subjects, df => df.CounteragentId, s => s.Id, (df, s) => new { df, s })
					.Where(w => w.df.Id == idFlow)
					.Select(df => new DiadocCollation
					{
						FlowId = df.df.Id,
						Title = df.df.Title,
						LoadDate = df.df.LoadDate.HasValue ? df.df.LoadDate.Value : DateTime.Now,
						Guid = df.df.PathURL.Substring(df.df.PathURL.Length - 36, 36),
						Type = df.df.Type,
						Filename = df.df.Filename,
						StatusRus = df.df.StatusRus,
						OrgName = df.s.Short_Name
					}).FirstOrDefault();
			}
			return coll;
		}

		public List<DiadocFlowMetadataRow> FetchDiadocMetadata(long[] Ids)
		{
			List<DiadocFlowMetadataRow> lst = new List<DiadocFlowMetadataRow>();
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// DisplayKey comes from MetadataKeysDictionary. For an unknown key, FirstOrDefault
				// returns a default pair whose Value is null, so the raw key is shown, e.g. a key
				// "Foo" is displayed as "Foo".
				foreach (var item in context.DiadocFlowMetadata.Where(w => Ids.Contains(w.DocFlowId)))
				{
					var displayKey = MetadataKeysDictionary.FirstOrDefault(f => f.Key == item.Kay).Value;
					lst.Add(new DiadocFlowMetadataRow()
					{
						Id = item.id,
						DocFlowId = item.DocFlowId,
						Kind = item.Kind,
						Key = item.Kay,
						Value = item.Value,
						DisplayKey = string.IsNullOrEmpty(displayKey) ? item.Kay : displayKey
					});
				}
			}
			return lst;
		}

		public List<DiadocInvoiceProps> GetDiadocInvoiceListByDate(DateTime dt1, DateTime dt2, string inn, string kpp)
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// The organization is identified by its INN and KPP together; an unknown pair
				// returns an empty list without running the query.
				var org = context.Subjects.FirstOrDefault(s => inn == s.Inn && kpp == s.Kpp);
				if (org == null)
					return Enumerable.Empty<DiadocInvoiceProps>().ToList();
				var orgId = org.Id;
				// TRY_CONVERT with style 104 reads DocumentDate as dd.mm.yyyy and gives NULL for
				// text in any other form, so such rows drop out of the BETWEEN filter. Only
				// universal transfer documents and invoices are selected, ordered by the converted
				// date in the first column. The selected column names must match the properties of
				// DiadocInvoiceProps.
				string sql = @"SELECT 
                    TRY_CONVERT( DATE, df.DocumentDate, 104 ) as DocumentDate
                    ,df.[DocumentNumber]
                    ,s.[Short_Name]
                    ,s.[Inn]
                    ,s.[Kpp]
                FROM 
                    DocFlow_DiadocFlow df
                    join  DocFlow f on f.id = df.id
                    join  Subjects s on s.id = f.CounteragentId
                WHERE 1 = 1
                    and f.OrganiztionId = @OrgID
                    and Type in ( 'UniversalTransferDocument' , 'Invoice' )
                    and TRY_CONVERT( DATE, df.DocumentDate, 104 )  between  @dt1 and  @dt2
                order by  1 ";
				// The organization id and dates are sent as SQL parameters rather than being built
				// into the text.
				var orgIdParam = new SqlParameter("@OrgID", orgId);
				var dtParam = new SqlParameter("@dt1", dt1);
				var dt2Param = new SqlParameter("@dt2", dt2);

				return context.Database.SqlQuery<DiadocInvoiceProps>(sql, orgIdParam, dtParam, dt2Param).ToList();
			}
		}

		/// <summary>
		/// Builds a description of changes to the four user-editable fields for every tracked
		/// entry. object.Equals treats two nulls as equal and a null against a value as a change.
		/// Every tracked entry must have these four properties; in UpdateDiadocDoc the context
		/// tracks only the loaded DiadocFlow.
		/// </summary>
		private string ChangeTrackerText(IEnumerable<DbEntityEntry> entityEntry)
		{
			StringBuilder sb = new StringBuilder();
			foreach (DbEntityEntry ent in entityEntry)
			{
				if (!object.Equals(ent.OriginalValues["DocumentNumber"], ent.CurrentValues["DocumentNumber"]))
					sb.Append(string.Format("Номер c ({0}) на ({1}); ",
						ent.OriginalValues["DocumentNumber"], ent.CurrentValues["DocumentNumber"]));
				if (!object.Equals(ent.OriginalValues["DocumentDate"], ent.CurrentValues["DocumentDate"]))
					sb.Append(string.Format("Дата c ({0}) на ({1}); ",
						ent.OriginalValues["DocumentDate"], ent.CurrentValues["DocumentDate"]));
				if (!object.Equals(ent.OriginalValues["Title"], ent.CurrentValues["Title"]))
					sb.Append(string.Format("Наименование c ({0}) на ({1}); ",
						ent.OriginalValues["Title"], ent.CurrentValues["Title"]));
				if (!object.Equals(ent.OriginalValues["DepartmentId"], ent.CurrentValues["DepartmentId"]))
					sb.Append(string.Format("Guid подразделения c ({0}) на ({1}); ",
						ent.OriginalValues["DepartmentId"], ent.CurrentValues["DepartmentId"]));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Status values that IsFlowFinished treats as a finished document flow.
		/// </summary>
		public static string[] StatusFinished = new string[] { "Success", "Error" };
		public static string[] StatusRusFinished = new string[] { "Документооборот завершен" };

		/// <summary>
		/// Maps Diadoc metadata keys to the Russian labels shown to users; FetchDiadocMetadata
		/// falls back to the raw key for any key missing here.
		/// </summary>
		public static Dictionary<string, string> MetadataKeysDictionary = new Dictionary<string, string>()
		{
			{"ContractDocumentDate", "Дата договора"},
			{"ContractDocumentNumber", "Номер договора"},
			{"ContractPrice", "Цена договора"},
			{"ContractType", "Вид договора"},
			{"CorrectionTotalDec", "Сумма корректировки"},
			{"CorrectionVatDec", "Сумма НДС корректировки"},
			{"CurrencyCode", "Код валюты (ОКВ)"},
			{"DocumentDate", "Дата документа"},
			{"DocumentNumber", "Номер документа"},
			{"FileName", "Имя файла"},
			{"Grounds", "Основание"},
			{"OriginalDocumentDate", "Первоначальная дата документа"},
			{"OriginalDocumentNumber", "Первоначальный номер документа"},
			{"SellerInn", "ИНН продавца"},
			{"TotalSum", "Итоговая сумма"},
			{"TotalVat", "Итоговая сумма НДС"},
			{"TotalVat10", "Итоговая сумма НДС 10%"},
			{"TotalVat18", "Итоговая сумма НДС 18%"},
			{"TotalVat20", "Итоговая сумма НДС 20%"},
			{"TotalVat22", "Итоговая сумма НДС 22%"},
		};

		public static List<(long DocumentId, string MessageId, string EntityId, string BoxId)> GetNonformalDocData()
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// The filter runs in the database, while the tuple projection runs in memory after
				// ToList, where null-conditional operators are allowed. BoxId is the first box of
				// the organization's first DiadocOrg, or null when either one is missing.
				return context.DocFlow.OfType<DiadocFlow>().Include("Subjects.Subjects_DiadocOrg.DiadocBoxes")
				.Where(w => w.TypeNamedId == "Nonformalized").ToList()
				.Select(a => (a.Id, a.MessageId, a.EntityId, a.Subjects.Subjects_DiadocOrg.FirstOrDefault()?.DiadocBoxes.FirstOrDefault()?.BoxId)).ToList();
			}
		}

		public static bool UpdateEmptyDocDate(long id, DateTime newDate)
		{
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				// The date is written only for a finished flow; otherwise nothing changes and
				// false is returned. ToShortDateString formats with the current culture.
				var item = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(f => f.Id == id);
				if(DiadocFlowFactory.IsFlowFinished(item))
				{
					item.DocumentDate = newDate.ToShortDateString();
					context.SaveChanges();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reports the flows whose root document matches none of their signature files. Flows
		/// without a DocRoot attachment are skipped. A flow with a root but no signature file is
		/// reported, because IsSame stays false.
		/// </summary>
		public List<DiadocMinimal> MassiveCheckSignature(long[] ids)
		{
			List<DiadocMinimal> dm = new List<DiadocMinimal>();
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				foreach (long id in ids)
				{
					var container = context.InterMedia.Join(context.Media, inter => inter.MediaId, media => media.Id, (inter, media) => new { inter, media }).Where(w => w.inter.DocFlowId == id).Select(s => s.media).ToList();
					Media src = container.FirstOrDefault(f => f.DocRoot);
					if (src != null)
					{
						// Candidate signatures are media whose contentType, lowercased and
						// stripped of surrounding dots, is in DigSignatureExtention; for example
						// ".SIG" is compared as "sig".
						var poss = container.Where(w => QuasaNex.Core.Constants.DigSignatureExtention.Contains(w.contentType.ToLower().Trim('.')));
						// если никакая подпись не совпала - добавляем в массив
						bool IsSame = false;
						foreach (var s in poss)
							if (QuasaNex.Core.Crypto.Sign.SignFilesHelper.SignMatch(src.stream, s.stream))
							{
								IsSame = true;
								break;
							}
						if (IsSame == false)
						{
							// прописываем проблемы с документом
							SubjectDiadocFactory sdf = new SubjectDiadocFactory();
							var flow = context.DocFlow.OfType<DiadocFlow>().FirstOrDefault(f => f.Id == id);
							dm.Add(new DiadocMinimal()
							{
								DiadocEntityId = flow.EntityId,
								DiadocMessageId = flow.MessageId,
								FlowId = flow.Id,
								DiadocOrg = sdf.GetDiadocSubject((int)flow.OrganiztionId),
								DiadocCounteragent = sdf.GetDiadocSubject(flow.CounteragentBoxId)
							});
						}
					}
				}
			}
			return dm;
		}

		/// <summary>
		/// Документы Диадок для просмотра: один по Id потока или все при id = 0
		/// </summary>
		public List<DiadocView> GetDiadocFlowList(long id)
		{
			// An id of 0 returns all Diadoc flows. Department names and the set of flows having
			// media with InnerText are each loaded in one query and then matched in memory during
			// the projection.
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				var flows = context.DocFlow.OfType<DiadocFlow>().Include(i => i.Subjects.Subjects_DiadocOrg).Include(i => i.Subjects1)
					.Include(i => i.InterMedia).Where(w => id == 0 || w.Id == id).ToList();
				// Only non-null department ids are collected, so flows without a department get a
				// null Department name.
				var departIds = flows.Select(s => s.DepartmentId).Where(w => w != null).Distinct().ToList();
				var departs = context.DiadocDepartment.Where(w => departIds.Contains(w.DepartmentId)).ToList();
				var flowIds = flows.Select(s => s.Id).ToList();
				// Holds the ids of flows that have at least one attachment with extracted text; it
				// feeds ExistsInnerText.
				var withText = context.InterMedia.Join(context.Media, inter => inter.MediaId, media => media.Id, (inter, media) => new { inter, media })
					.Where(w => flowIds.Contains(w.inter.DocFlowId) && w.media.InnerText != null).Select(s => s.inter.DocFlowId).Distinct().ToList();
				return flows.Select(f => new DiadocView
				{
					FlowId = f.Id, Folder = f.Folder, Title = f.Title, Type = f.Type, TypeNamedId = f.TypeNamedId, FileName = f.Filename,
					DocumentNumber = f.DocumentNumber, DocumentDate = f.DocumentDate, Organization = f.Subjects?.Short_Name,
					OrganizationId = f.OrganiztionId, CounterAgent = f.Subjects1?.Short_Name, DepartmentId = f.DepartmentId,
					Department = departs.FirstOrDefault(d => d.DepartmentId == f.DepartmentId)?.Name,
					MediaIdList = f.InterMedia.Select(s => s.MediaId).ToList(), FileCount = f.InterMedia.Count,
					LoadDate = f.LoadDate?.ToString(), LoadUserId = f.LoadUserId, PathUrl = f.PathURL, Status = f.Status, StatusRus = f.StatusRus,
					Direction = f.Direction, DirectionRus = f.Direction == "Inbound" ? "Входящий" : f.Direction == "Outbound" ? "Исходящий" : f.Direction,
					Function = f.Function, DocumentSendDate = f.SendTimestamp?.ToString(), DiadocOrgId = f.Subjects?.Subjects_DiadocOrg.FirstOrDefault()?.OrgId,
					DiadocMessageId = f.MessageId, DiadocEntityId = f.EntityId, IsFlowFinished = IsFlowFinished(f),
					DocumentLastStamp = f.LastModificationTimestamp?.ToString(), Comment = f.Comment, IsArchive = f.IsArchive,
					StorageReason = f.StorageReason, StorageDate = f.StorageDate, PowerOfAttorneyStatus = f.PowerOfAttorneyStatus,
					HasMRPoA = f.HasMRPoA, UserId = f.UserId, IsModificated = f.IsModificated ?? false, DocFlowDate = f.DocFlowDate,
					ExistsInnerText = withText.Contains(f.Id)
				}).ToList();
			}
		}

		/// <summary>
		/// Документы Диадок без архива файлов (при загрузке архив не получен и осталось только тело документа): Id потоков
		/// </summary>
		public long[] ExamineComplectFiles()
		{
			// Returns the flows with zero or one linked file; only flows with more than one link
			// count as complete. All Diadoc flow ids are loaded into memory first and then sent
			// back as a list filter.
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				var ids = context.DocFlow.OfType<DiadocFlow>().Select(s => s.Id).ToList();
				var withFiles = context.InterMedia.Where(w => ids.Contains(w.DocFlowId)).Select(s => s.DocFlowId).ToList()
					.GroupBy(g => g).Where(w => w.Count() > 1).Select(s => s.Key);
				return ids.Except(withFiles).ToArray();
			}
		}

		/// <summary>
		/// Id потоков Диадок, у которых есть файл с расширением extension (без точки)
		/// </summary>
		public long[] GetDocIdByFileExtension(string extension)
		{
			// Matches contentType written either with or without a leading dot, e.g. "pdf" matches
			// both ".pdf" and "pdf". The second query keeps only ids that belong to Diadoc flows.
			using (SafeKeepEntities context = DbContextBuilder.Build())
			{
				var dotted = "." + extension;
				var ids = context.InterMedia.Join(context.Media, inter => inter.MediaId, media => media.Id, (inter, media) => new { inter, media })
					.Where(w => w.media.contentType == dotted || w.media.contentType == extension).Select(s => s.inter.DocFlowId).Distinct().ToList();
				return context.DocFlow.OfType<DiadocFlow>().Where(w => ids.Contains(w.Id)).Select(s => s.Id).ToArray();
			}
		}
	}
}
