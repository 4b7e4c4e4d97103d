/*
 * Stores one unpacked document package in the database. The operator code in the parsed metadata
 * picks one of two storage paths. Both paths resolve the organization and counterparty through
 * AnalizeSubjects, creating any that are missing, and save the package's zip entries as media
 * rows. PushInXml is the entry point and returns the shared returnedInfo, whose DocId each path
 * sets after storing. Both paths log and swallow exceptions, so the caller sees a failure only as
 * a DocId that did not change.
 */
using NLog;
using QuasaNex.Core;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Security;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.Document;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using TextReader;

namespace QuasaNex.Download.DiskKomodo
{
    public class PushInDocument
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Per-instance result. It starts at DocId 0 and is overwritten, not reset, by each
        /// successful push on the same instance.
        /// </summary>
        ReturnedInfo returnedInfo = new ReturnedInfo() { DocId = 0 };
        internal ReturnedInfo PushInXml(ReturnValue xmlData, ReadOnlyCollection<ZipArchiveEntry> entries)
        {
            // If no operator key equals IdEdo, FirstOrDefault yields a default pair with a null
            // Key. Neither branch then runs and nothing is stored. Example: IdEdo "2BK" goes to
            // PushInDocRobot and "2BM" goes to PushInDiadoc.
            var opertorEdo = EdoOperators.OperatorsEdo.FirstOrDefault(f => f.Key == xmlData.IdEdo);
            if (opertorEdo.Key == "2BM")
            {
                PushInDiadoc(xmlData, entries);
            }
            else if (opertorEdo.Key == "2LD" || opertorEdo.Key == "2BK" || opertorEdo.Key == "2IJ")
            {
                PushInDocRobot(xmlData, entries);
            }
            return returnedInfo;
        }
        /// <summary>
        /// Resolves both parties by INN and KPP, and derives a direction from which of them is a
        /// master subject.
        /// </summary>
        private AnalasingSubjects AnalizeSubjects(ReturnValue xmlData)
        {
            var analasingSubjectsObj = new AnalasingSubjects();
            var subjectFactory = new RalleRo.Data.Factories.Subject.SubjectFactory();
            var orgKaud = subjectFactory.GetSubjectRow(xmlData.OrgInn, xmlData.OrgKpp, false);
            var counterKaud = subjectFactory.GetSubjectRow(xmlData.CounterInn, xmlData.CounterKpp, false);
            // Direction keys are looked up by display value. A master organization gives the
            // outgoing key, and otherwise a master counterparty gives the incoming key. Failing
            // both, the UnknownDocumentDirection key is used. The organization is checked first,
            // so two master parties give outgoing, and a party not found counts as not master.
            analasingSubjectsObj.Direction = orgKaud != null && orgKaud.Master
                ? DocumentDirection.Direction.FirstOrDefault(f => f.Value == "Исходящий").Key
                : counterKaud != null && counterKaud.Master
                ? DocumentDirection.Direction.FirstOrDefault(f => f.Value == "Входящий").Key
                : DocumentDirection.Direction.FirstOrDefault(f => f.Key == "UnknownDocumentDirection").Key;
            // A party that is not found is inserted as a non-master subject, with its name used as
            // both short and full name. The id returned by AddSubject is then taken.
            analasingSubjectsObj.OrgId = orgKaud != null ? orgKaud.Id : subjectFactory.AddSubject(new SubjectRow()
            {
                Inn = xmlData.OrgInn,
                Kpp = xmlData.OrgKpp,
                ShortName = xmlData.OrgName,
                FullName = xmlData.OrgName,
                Master = false
            });
            analasingSubjectsObj.CounterId = counterKaud != null ? counterKaud.Id : subjectFactory.AddSubject(new SubjectRow()
            {
                Inn = xmlData.CounterInn,
                Kpp = xmlData.CounterKpp,
                ShortName = xmlData.CounterName,
                FullName = xmlData.CounterName,
                Master = false
            });
            return analasingSubjectsObj;
        }
        /// <summary>
        /// Builds one DiadocRow with all its media in memory and stores it with a single
        /// SetDiadocFlow call. Box, message and packet fields stay null, and the status is fixed.
        /// </summary>
        private void PushInDiadoc(ReturnValue xmlData, ReadOnlyCollection<ZipArchiveEntry> entries)
        {
            try
            {
                var analasingSubjectsObj = AnalizeSubjects(xmlData);
                // The metadata direction is kept unless it is the UnknownDocumentDirection key. In
                // that case the direction derived from the subjects' master flags is used.
                var diadocObj = new DiadocRow()
                {
                    CounteragentId = analasingSubjectsObj.CounterId,
                    CounteragentBoxId = null,
                    DepartmentId = null,
                    Direction = xmlData.Direction == (DocumentDirection.Direction.FirstOrDefault(f => f.Key == "UnknownDocumentDirection").Key) ? analasingSubjectsObj.Direction : xmlData.Direction,
                    DocumentDate = xmlData.DocDate,
                    DocumentNumber = xmlData.DocNum,
                    DocumentType = xmlData.TypeNamedId,
                    EntityId = null,
                    Filename = xmlData.IdFile,
                    FromDepartmentId = null,
                    Function = xmlData.Function,
                    LastModificationTimestamp = null,
                    ListMedia = null,
                    LoadDate = DateTime.Now,
                    MessageId = null,
                    OrganizationId = analasingSubjectsObj.OrgId,
                    OrganizationBoxId = null,
                    PacketId = null,
                    PathURL = null,
                    Scheme = null,
                    SendTimestamp = null,
                    Status = "Success",
                    StatusRus = "Подписан контрагентом",
                    Title = xmlData.Title,
                    ToDepartmentId = null,
                    TypeNamedId = xmlData.TypeNamedId,
                    Version = "5.01"
                };
                diadocObj.ListMedia = new MediaList();
                // Only the first entry whose extension is not a signature extension becomes the
                // document root. Example: for act.xml, act.xml.sig and scan.pdf, with sig listed
                // as a signature extension, DocRoot is true, false, false.
                bool setDocRoot = false;
                foreach (ZipArchiveEntry files in entries)
                {
                    MemoryStream docStream = new MemoryStream();
                    files.Open().CopyTo(docStream);
                    // The extension is the text after the last dot, without the dot. A name with
                    // no dot yields the whole name.
                    string fileExtention = files.Name.Split('.').LastOrDefault();
                    bool docRoot = Constants.DigSignatureExtention.Contains(fileExtention.TrimStart('.')) == false && setDocRoot == false;
                    if (docRoot)
                        setDocRoot = true;

                    byte[] stream = docStream.ToArray();
                    // Text extraction runs only when RecognizeBmpText is on, and the extension is
                    // passed with a leading dot again.
                    var innerText = LocalSettings.Instance.RecognizeBmpText ? InnerTextClass.GetInnerText(stream, $".{fileExtention}") : string.Empty;
                    diadocObj.ListMedia.Add(new MediaRow() { Stream = stream, FileName = files.FullName, ContentType = fileExtention, DocRoot = docRoot, InnerText = innerText });
                }

                // DocId is set only after the store call returns, so an exception above leaves it
                // unchanged.
                var returnId = new RalleRo.Data.Factories.FactFlows.DiadocFlowFactory().SetDiadocFlow(diadocObj);
                returnedInfo.DocId = returnId;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, xmlData.Title);
            }
        }
        /// <summary>
        /// Unlike PushInDiadoc, stores the flow row first and then adds each media item separately
        /// against the returned id.
        /// </summary>
        private void PushInDocRobot(ReturnValue xmlData, ReadOnlyCollection<ZipArchiveEntry> entries)
        {
            try
            {
                var analasingSubjectsObj = AnalizeSubjects(xmlData);
                // An unparsable date leaves docDate as DateTime.MinValue instead of failing.
                DateTime.TryParse(xmlData.DocDate, out DateTime docDate);
                // TypeNamedId must name a DocType member. Otherwise Enum.Parse throws, the catch
                // logs it and no flow is stored, though subjects added by AnalizeSubjects remain.
                var docType = (int)System.Enum.Parse(typeof(RalleRo.Data.Factories.FactDossier.DocType), xmlData.TypeNamedId);
                var flowType = xmlData.IdEdo == "2LD" ? Domain.Items.Dossier.ScanDocumentType.DocRobot
                    : xmlData.IdEdo == "2BK" ? Domain.Items.Dossier.ScanDocumentType.SberCorus
                    : xmlData.IdEdo == "2IJ" ? Domain.Items.Dossier.ScanDocumentType.Edisoft
                    : Domain.Items.Dossier.ScanDocumentType.None;

                // Direction here is always Outbound; the subject analysis only supplies the two
                // party ids. The note carries today's date as dd.MM.yyyy.
                var flowObject = new QuasaNex.Domain.Items.Dossier.ScanFlowRow()
                {
                    SignDate = null,
                    DocDate = docDate,
                    DocNum = xmlData.DocNum,
                    CounteragentId = analasingSubjectsObj.CounterId,
                    OrganizationId = analasingSubjectsObj.OrgId,
                    LoadDate = DateTime.Now,
                    Name = xmlData.Title,
                    Note = $"Загрузка документов из папок от {DateTime.Now.ToString("dd.MM.yyyy")}",
                    ScanType = (byte)flowType,
                    DocTypeId = docType,
                    Direction = Domain.Items.Dossier.ScanDocumentDirection.Outbound,
                    ListMedia = new MediaList()
                };
                var factory = new RalleRo.Data.Factories.FactFlows.ScanFlowFactory();
                // The flow id must exist before the loop because every media item is attached to
                // it. If a media call throws, the flow and the earlier media stay stored, but
                // DocId is not set.
                var scanDocId = factory.SetScanFlow(flowObject);
                bool setDocRoot = false;
                foreach (ZipArchiveEntry files in entries)
                {
                    MemoryStream docStream = new MemoryStream();
                    files.Open().CopyTo(docStream);
                    string fileExtention = files.Name.Split('.').LastOrDefault();
                    bool docRoot = Constants.DigSignatureExtention.Contains(fileExtention.TrimStart('.')) == false && setDocRoot == false;
                    if (docRoot)
                        setDocRoot = true;
                    byte[] stream = docStream.ToArray();
                    var innerText = LocalSettings.Instance.RecognizeBmpText ? InnerTextClass.GetInnerText(stream, $".{fileExtention}") : string.Empty;
                    var mediaItem = new MediaRow()
                    {
                        Stream = stream,
                        FileName = files.FullName,
                        ContentType = fileExtention,
                        DocRoot = docRoot,
                        InnerText = innerText
                    };
                    factory.CreateScanFlowMedia(scanDocId, mediaItem);
                }
                returnedInfo.DocId = scanDocId;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, xmlData.Title);
            }
        }
    }
    /// <summary>
    /// Result of AnalizeSubjects: the ids of both parties and a key from
    /// DocumentDirection.Direction.
    /// </summary>
    public class AnalasingSubjects
    {
        public int OrgId { set; get; }
        public int CounterId { set; get; }
        public string Direction { set; get; }
    }
}
