/*
 * Runs a background unloading of Diadoc documents into the local store, box by box, under a
 * mission record. For each box it resolves the owning organization and its license, builds a date
 * window from the previous unloading, and fetches outbound and inbound documents. It filters them
 * by settings and by the file exclusion list, saves counterparty organizations, and splits the
 * documents into new and changed by comparing them with stored rows. New rows load only while the
 * license limit allows, changed rows are rewritten with their attachments, and each box's window
 * and event id are saved for the next run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Documents.Types;
using DiadocApiAction.ApiCommand;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.License;
using RalleRo.Data.Factories.Tasks;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Download.Diadoc;

namespace QuasaNex.Download.Background
{
    /// <summary>
    /// Unload resets Loging and missId on each call, so the instance's log reflects only the latest
    /// run.
    /// </summary>
    public class BackgroundUploading
    {
        #region Поля

        /// <summary>
        /// Id of the mission created in Unload, where 0 means creation failed. The finally block
        /// uses it to attach the log.
        /// </summary>
        private int missId;

        /// <summary>
        /// Log text built during Unload. It gets a new builder at the start of each call and is
        /// saved to the mission when the run ends.
        /// </summary>
        public StringBuilder Loging { get; set; }

        /* Общие для "с определенного времени": */
        private DateTime ShiftStartDate { get; set; }
        private DateTime ShiftFinishDate { get; set; }

        #endregion

        #region Методы

        /// <summary>
        /// Фоновая загрузка документов по ящикам Диадок
        /// </summary>
        public void Unload(List<(string BoxId, string Title)> diadocBoxes)
        {
            Loging = new StringBuilder();
            // When the mission id comes back as 0, the method returns before the try. No mission
            // is fixed and the log stays empty.
            missId = BackgroundMission.CreateMission(MissionType.DiadocUnloading, "AppBackgroundMission");
            if (missId == 0)
            {
                return;
            }

            // These two counters are declared outside the box loop, so they accumulate across
            // boxes and each box's result line shows running totals.
            int HowMuchDocumentsWasSkiped = 0;
            int HowMuchDocumentsWasNotChanged = 0;

            new DiadocOrganization();
            DiadocDocument iDiadocDocument = new DiadocDocument();
            Licensing.GetAccessibleLicenses();

            OrganizationCommand organizationCommand = new OrganizationCommand();
            OrganizationList orgsList = organizationCommand.GetMyOrganizations();

            // An exception from any box jumps to the catch, so the boxes after it are not
            // processed. The finally still records the log.
            try
            {
                foreach ((string BoxId, string Title) box in diadocBoxes)
                {
                    // The box's document type names and titles are passed to FillDocTypes, and an
                    // empty map is passed when the service returns null. Add throws on a repeated
                    // Name, which ends the run through the catch.
                    List<DocumentTypeDescriptionV2> docTypes = new ServiceCommand().GetDocumentsType(box.BoxId);
                    Dictionary<string, string> types = new Dictionary<string, string>();
                    if (docTypes != null)
                        docTypes.ForEach(f => types.Add(f.Name, f.Title));
                    new DiadocDocTypesFactory().FillDocTypes(types);

                    List<Document> documents = new List<Document>();
                    DocumentCommand iDocumentsBackAction = new DocumentCommand();
                    List<(Document, DiadocBoxes)> documentsList = new List<(Document, DiadocBoxes)>();

                    // The organization is the first of the user's organizations that owns this box
                    // id. Without one, the box is logged and skipped.
                    Organization organization = orgsList.Organizations
                        .FirstOrDefault(f => f.Boxes.Any(a => a.BoxId == box.BoxId));
                    if (organization == null)
                    {
                        Loging.AppendLine("Организация с ящиком " + box.Title + " не обнаружена в Диадок. Загрузка для ящика не будет производится");
                        continue;
                    }

                    // The license used is the one with the latest ValidToDate for the
                    // organization's INN. Its document count later decides whether new documents
                    // may be added.
                    DateTime maxValidTo = Licensing.GetAccessibleLicenses(organization.Inn).Max(s => s.ValidToDate);
                    LicenseDocCount docCount = Licensing.CheckLicenseDocCount(
                        Licensing.GetAccessibleLicenses(organization.Inn).FirstOrDefault(f => f.ValidToDate == maxValidTo));
                    if (!docCount.Meets)
                    {
                        Loging.AppendLine(string.Format("Для ящика {0} с ИНН {1} количество документов в БД ({2})\nпревысило лимит по условиям лицензии ({3}). Загрузка для ящика не будет производится",
                            box.Title, organization.Inn, docCount.CountDocument, docCount.MaxDocument));
                    }

                    Box diadocBox = organizationCommand.GetBox(box.BoxId);
                    DiadocBoxes currentBox = new DiadocBoxes { BoxId = diadocBox.BoxId, BoxIdGuid = diadocBox.BoxIdGuid, Title = diadocBox.Title };
                    // Last unloading recorded for this box under the same mission name. Its
                    // FinishTime and event id feed the window and the event fetch below.
                    DiadocUnloadingDom lastUnloading = new DiadocUnloadingFactory().GetMaxUnloading(box.BoxId, "AppBackgroundMission");

                    // The window starts from the last day covered by the previous run (the day
                    // before its exclusive finish), or today when there was none, minus the
                    // configured shift. For example, a finish at midnight of the 10th with a
                    // shift of 2 gives a start of the 7th.
                    DateTime baseDate = lastUnloading.FinishTime != default(DateTime) ? lastUnloading.FinishTime.AddDays(-1).Date : DateTime.Today;
                    DateTime startDate = baseDate.AddDays(-LocalSettings.Instance.BackgroundShiftStart);
                    // The finish is an exclusive midnight. With BackgroundShiftFinish 0 it is
                    // tomorrow, so today is included; with 1 it is today, so today is left out.
                    DateTime finishDate = DateTime.Today.AddDays(1 - LocalSettings.Instance.BackgroundShiftFinish);

                    Loging.AppendLine("Ящик Диадок " + currentBox.Title + ". Начата загрузка в " + DateTime.Now);

                    // With NotRevoked on, the filters become Any.OutboundNotRevoked and
                    // Any.InboundNotRevoked. Both directions use the same window and are merged
                    // into one list.
                    string outFilter = "Any.Outbound" + (LocalSettings.Instance.NotRevoked ? "NotRevoked" : string.Empty);
                    string inFilter = "Any.Inbound" + (LocalSettings.Instance.NotRevoked ? "NotRevoked" : string.Empty);

                    List<Document> outDocuments = iDocumentsBackAction.GetDocuments(currentBox.BoxId, outFilter,
                        null, null, null, startDate, finishDate);
                    if (outDocuments != null) documents.AddRange(outDocuments);
                    List<Document> inDocuments = iDocumentsBackAction.GetDocuments(currentBox.BoxId, inFilter,
                        null, null, null, startDate, finishDate);
                    if (inDocuments != null) documents.AddRange(inDocuments);

                    FileExclusionList fileExclusionList = LocalSettings.GetFileExclusionList();
                    // Filters run in this order: allowed types, finished status, refused
                    // signature, file exclusion. Only the file exclusion adds to the skipped
                    // counter.
                    foreach (Document document in documents)
                    {
                        string[] allowTypes = LocalSettings.Instance.ListDiadocTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        // An empty type list allows every type. Otherwise the type must equal an
                        // entry exactly; with "A;B", a document of type C is dropped.
                        if (allowTypes.Length != 0 && allowTypes.All(ext => document.TypeNamedId != ext)) continue;

                        // With LoadOnlyFinishedDocs on, an unfinished document is still kept when
                        // its status text is one of the two annulment-pending texts.
                        if (LocalSettings.Instance.LoadOnlyFinishedDocs &&
                            !DbGeneral.IsStatusFinished(FlowType.Diadoc, document.DocflowStatus.PrimaryStatus.Severity
                            , document.DocflowStatus.PrimaryStatus.StatusText)
                            && document.DocflowStatus.PrimaryStatus.StatusText != "Ожидается аннулирование"
                            && document.DocflowStatus.PrimaryStatus.StatusText != "Требуется аннулирование")
                            continue;

                        // Documents whose signature was refused by either side are dropped unless
                        // LoadRecipientSignatureRequestRejected is on.
                        if (!LocalSettings.Instance.LoadRecipientSignatureRequestRejected 
                            && (document.DocflowStatus.PrimaryStatus.StatusText == "Контрагент отказал в подписи"
                            || document.DocflowStatus.PrimaryStatus.StatusText == "Отказано в подписи контрагенту"))
                            continue;
                        bool isExcluded = false;
                        foreach (var file in fileExclusionList)
                        {
                            // Both the pattern and the file name are lower-cased, so matching
                            // ignores case. The first match stops the search.
                            if (PatternMatcher.StrictMatchPattern(file.FileExclusionProp.ToLower(), document.FileName.ToLower()))
                            {
                                isExcluded = true;
                                break;
                            }
                        }
                        if (isExcluded)
                        {
                            HowMuchDocumentsWasSkiped++;
                            continue;
                        }
                        documentsList.Add((document, currentBox));
                    }
                    // Counterparty organizations for the kept documents are looked up once per
                    // distinct box id. They are saved before any document rows are prepared.
                    string[] contragentBoxes = documentsList.Select(s => s.Item1.CounteragentBoxId).Distinct().ToArray();
                    List<Organization> organizations = organizationCommand.GetOrganizationsByBoxId(contragentBoxes);

                    DiadocOrganization diadocOrganization = new DiadocOrganization();
                    foreach (Organization iOrganization in organizations)
                    {
                        SubjectDiadocRow newRow = diadocOrganization.GetSubjectRow(iOrganization);
                        diadocOrganization.SaveOrganization(newRow);
                    }

                    List<(Document, DiadocBoxes)> updateDocs = new List<(Document, DiadocBoxes)>();
                    List<(Document, DiadocBoxes)> newDocs = new List<(Document, DiadocBoxes)>();
                    foreach (var doc in documentsList)
                    {
                        // Item1 tells whether the document is stored and Item2 holds its stored
                        // modification time. Unstored documents are fetched in full as new, and
                        // stored ones that are newer on the server are fetched as updates. Every
                        // other case counts as unchanged.
                        var documentPresence =
                            iDiadocDocument.ExistsDocument(doc.Item1.EntityId, doc.Item1.CounteragentBoxId, doc.Item1.MessageId);
                        if (documentPresence.Item1 == DiadocDocumentPresence.None)
                        {
                            Document updateDocument = iDocumentsBackAction.GetDocument(doc.Item2.BoxIdGuid, doc.Item1.MessageId, doc.Item1.EntityId);
                            newDocs.Add((updateDocument, doc.Item2));
                        }
                        else if (documentPresence.Item1 == DiadocDocumentPresence.Presence
                                 && documentPresence.Item2.Value < doc.Item1.LastModificationTimestamp)
                        {
                            Document updateDocument = iDocumentsBackAction.GetDocument(doc.Item2.BoxIdGuid, doc.Item1.MessageId, doc.Item1.EntityId);
                            updateDocs.Add((updateDocument, doc.Item2));
                        }
                        else
                        {
                            HowMuchDocumentsWasNotChanged++;
                        }
                    }

                    string lastEventId;
                    // Changes reported since the last unloading are read with a lookback of ten
                    // days before the window start, and the last event id comes back for saving.
                    // Item2 and Item3 are passed as message and entity ids through the
                    // organization's first box. Documents that come back null are dropped.
                    foreach (var updated in iDiadocDocument.FetchUpdatedDocs(lastUnloading, startDate.AddDays(-10), out lastEventId))
                    {
                        Box firstBox = organization.Boxes.FirstOrDefault();
                        Document updatedDocument = iDocumentsBackAction.GetDocument(firstBox?.BoxIdGuid, updated.Item2, updated.Item3);
                        if (updatedDocument != null)
                            updateDocs.Add((updatedDocument, currentBox));
                    }

                    List<DiadocRow> newRows = new List<DiadocRow>();
                    foreach (var newDoc in newDocs)
                    {
                        // A null here means the full document could not be fetched, so that entry
                        // yields no row.
                        if (newDoc.Item1 != null)
                            newRows.Add(iDiadocDocument.PrepareDocument(newDoc.Item1, newDoc.Item2));
                    }

                    List<DiadocRow> updateRows = new List<DiadocRow>();
                    foreach (var updateDoc in updateDocs)
                    {
                        if (updateDoc.Item1 != null)
                            updateRows.Add(iDiadocDocument.PrepareDocument(updateDoc.Item1, updateDoc.Item2));
                    }

                    int addedCount = 0;
                    int updatedCount = 0;
                    CancellationToken cancellationToken = default(CancellationToken);
                    DiadocFlowFactory flowFactory = new DiadocFlowFactory();
                    // New rows are added all or none. With 950 stored, a limit of 1000 and 40 new
                    // rows, the total of 990 fits and all of them load; with 60 new rows, 1010
                    // exceeds the limit and none load. The updates below run either way.
                    if (docCount.NonLimit || docCount.CountDocument + newRows.Count <= docCount.MaxDocument)
                    {
                        foreach (DiadocRow row in newRows)
                        {
                            // A flow id of 0 means the row was not added, so it is not counted. A
                            // document that could not be prepared is skipped.
                            if (row != null && iDiadocDocument.RunLoad(true, flowFactory, row, cancellationToken).Item1 != 0L)
                                addedCount++;
                        }
                    }
                    else
                    {
                        Loging.AppendLine(string.Format("Загрузка документов для {0} прекращена. Количество документов в БД составляет ({1}). Добавление {2} превысит лимит по условиям лицензии ({3})",
                            box.Title, docCount.CountDocument, newRows.Count, docCount.MaxDocument));
                    }

                    foreach (DiadocRow row in updateRows.Where(r => r != null))
                    {
                        // The row is updated first so that its flow id can receive the reloaded
                        // attachments. A null or empty file list leaves the media untouched. Every
                        // non-null row counts as updated.
                        long flowId = flowFactory.UpdateDiadocFlow(row);
                        MediaList attachedFiles = iDiadocDocument.PrepareAttachedFiles(row.OrganizationBoxId, row.MessageId, row.EntityId, row.Filename);
                        if (attachedFiles != null && attachedFiles.Count() > 0)
                            flowFactory.DiadocMediaRewrite(flowId, attachedFiles);
                        updatedCount++;
                    }

                    // The saved window and event id become the next run's GetMaxUnloading result
                    // for this box, so this FinishTime sets the next start.
                    new DiadocUnloadingFactory().SetUnloadingInfo(new DiadocUnloadingDom
                    {
                        BoxId = box.BoxId,
                        MissionId = missId,
                        StartTime = startDate,
                        FinishTime = finishDate,
                        LastEventId = lastEventId
                    });
                    Loging.AppendLine(string.Format("Результат обработки документов ({0}) - добавлено: {1}, обновлено: {2}, актуальны в БД: {3}, в списке исключений: {4}",
                        currentBox.Title, addedCount, updatedCount, HowMuchDocumentsWasNotChanged, HowMuchDocumentsWasSkiped));
                    Loging.AppendLine("---");
                }
            }
            catch (Exception ex)
            {
                Loging.AppendLine("--- ошибка");
                Loging.AppendLine(ex.Message);
            }
            finally
            {
                // Runs after both success and error, storing the whole log for the mission.
                BackgroundMission.FixMission(missId, Loging.ToString());
            }
        }

        #endregion
    }
}
