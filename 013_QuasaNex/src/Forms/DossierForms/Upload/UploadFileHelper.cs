/*
 * Extracts document attributes such as type, date, number, organization, counteragent, direction
 * and department, either from recognized scan text or from XML. The text path finds dates and
 * INN/KPP pairs with helper matchers and resolves the type against the general document type list.
 * The XML paths read the document's fields and resolve parties through SubjectFactory, adding
 * subject records for parties not yet stored. Each method is static and builds its own factories,
 * so calls share no state and need no order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Extensions;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Helpers;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Subject;

namespace QuasaNex.Forms.DossierForms.Upload
{
    public class UploadFileHelper
    {
        public static (int? DocTypeId, DateTime? DocDate, string DocNumber) DocumentInfo(long scanId,
            string recogText = null)
        {
            (int? DocTypeId, DateTime? DocDate, string DocNumber) result = (null, null, null);

            // Supplied recognized text takes precedence; the scan's stored text is fetched only
            // when recogText is null. Empty text returns the all-null tuple.
            var incomeText = recogText ?? new ScanFlowFactory().GetDocumentInnerText(scanId);
            if (string.IsNullOrEmpty(incomeText))
                return result;

            // Long and short date forms are merged and the one found earliest in the text wins: a
            // short date at position 40 beats a long date at position 120.
            var listDates = DateTimeHelper.GetLongDate(incomeText);
            listDates.AddRange(DateTimeHelper.GetShortDate(incomeText));
            if (listDates.Count > 0)
                result.DocDate = listDates.OrderBy(o => o.Position).FirstOrDefault().DateTime;
            
            // Each type is reduced to (Id, Name, Alias) for TextMatchHelper to match against the
            // text.
            var documentTypeList = new GeneralDocumentTypeFactory()
                .FetchGeneralDocTypeList()
                .Select(s => new ValueTuple<int, string, string>(s.Id, s.Name, s.Alias))
                .ToList();

            result.DocTypeId = TextMatchHelper.GetDocTypeId(incomeText, documentTypeList);
            result.DocNumber = TextMatchHelper.GetDocNumber(incomeText);
            return result;
        }

        public static int? DetectCounteragent(int? id, string incomeText)
        {
            int? contrid = null;
            // Without the organization's id its own INN cannot be told from the other party's, so
            // null is returned.
            if (!id.HasValue)
                return null;

            var innKppList = TextMatchHelper.GetInnKppList(incomeText);
            if (innKppList.Count == 0)
                return null;

            var subjectFactory = new SubjectFactory();
            var org = subjectFactory.GetSubjectList(new []{ id.Value }, true).FirstOrDefault();
            // The first INN/KPP pair whose INN differs from the organization's own is taken as the
            // other party's.
            var find = innKppList.Where(w => w.INN != org.Inn).FirstOrDefault();
            if (find.INN != null)
            {
                // A non-zero id from GetSubject becomes the result; zero leaves it null.
                var contArchyw = subjectFactory.GetSubject(new SubjectRow {Inn = find.INN, Kpp = find.KPP}, false);
                if (contArchyw != 0)
                    contrid = contArchyw;
            }

            return contrid;
        }

        public static RecogDocInfo DocumentInfo(object xml)
        {
            RecogDocInfo result = new RecogDocInfo();
            var returnValue = XmlExtract.GetXmlAttribute(xml);
            // Unrecognized XML and the None and Bill types yield null instead of a partly filled
            // result.
            if (returnValue == null || returnValue.DocType == XmlDocType.None || returnValue.DocType == XmlDocType.Bill)
                return null;

            var types = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().ToList();

            // Each of the five recognized types maps to the general type with a fixed name. If no
            // stored type has that name, or the type is none of the five, DocTypeId stays null.
            result.DocTypeId = returnValue.DocType == XmlDocType.Upd
                ? types.FirstOrDefault(f => f.Name == "УПД")?.Id
                : returnValue.DocType == XmlDocType.Ukd
                    ? types.FirstOrDefault(f => f.Name == "УКД")?.Id
                    : returnValue.DocType == XmlDocType.Act
                        ? types.FirstOrDefault(f => f.Name == "Акт")?.Id
                        : returnValue.DocType == XmlDocType.Torg12
                            ? types.FirstOrDefault(f => f.Name == "Транспортная накладная")?.Id
                            : returnValue.DocType == XmlDocType.Invoice
                                ? types.FirstOrDefault(f => f.Name == "Счет-фактура")?.Id
                                : null;

            if (DateTime.TryParse(returnValue.DocDate, out var date))
                result.DocDate = date;
            else result.DocDate = null;

            result.DocNumber = returnValue.DocNum;
            // When the XML gives no name, one is built from the type's description, the number and
            // the date as dd.MM.yyyy. A missing date leaves the tail empty.
            result.DоcName = returnValue.DocName ??
                             $"{EnumExtensions.GetDescription(returnValue.DocType)} № {result.DocNumber} от {result.DocDate?.ToString("dd.MM.yyyy")}";

            var factory = new SubjectFactory();

            // A party not yet stored is added as a non-master subject whose full and short names
            // both take the XML's name. The new id is kept for the direction step.
            var org = factory.GetSubjectRow(returnValue.OrgInn, returnValue.OrgKpp, false);
            if (org == null)
            {
                org = new SubjectRow
                {
                    Inn = returnValue.OrgInn,
                    Kpp = returnValue.OrgKpp,
                    FullName = returnValue.OrgName,
                    ShortName = returnValue.OrgName,
                    Master = false
                };

                org.Id = factory.AddSubject(org);
            }

            // Same lookup-or-create as for the organization, applied to the counteragent.
            var contr = factory.GetSubjectRow(returnValue.CounterInn, returnValue.CounterKpp, false);
            if (contr == null)
            {
                contr = new SubjectRow
                {
                    Inn = returnValue.CounterInn,
                    Kpp = returnValue.CounterKpp,
                    FullName = returnValue.CounterName,
                    ShortName = returnValue.CounterName,
                    Master = false
                };

                contr.Id = factory.AddSubject(contr);
            }

            // The master subject always ends up in OrgId. If the issuing party is master, the
            // document is outbound as written. If only the counteragent is master, the two are
            // swapped and the document is inbound. If neither is master, the order is kept and it
            // is marked outbound.
            if (org.Master)
            {
                result.OrgId = org.Id;
                result.CounterId = contr.Id;
                result.Direction = ScanDocumentDirection.Outbound;
            }
            else if (contr.Master)
            {
                result.OrgId = contr.Id;
                result.CounterId = org.Id;
                result.Direction = ScanDocumentDirection.Inbound;
            }
            else
            {
                result.OrgId = org.Id;
                result.CounterId = contr.Id;
                result.Direction = ScanDocumentDirection.Outbound;
            }

            result.DocFunction = returnValue.Function;
            return result;
        }

        public static (RecogDocInfo docInfo, string) GetDcInfob2lInfo(object xml)
        {
            XDocument doc = null;
            try
            {
                // A string goes to XDocument.Load as a file path or URI, while byte arrays and
                // memory streams are read as content. Load and parse errors come back as (null,
                // message).
                if (xml is string)
                    doc = XDocument.Load((string) xml);
                else if (xml is byte[])
                    doc = XDocument.Load(new MemoryStream(xml as byte[]));
                else if (xml is MemoryStream)
                    doc = XDocument.Load(xml as MemoryStream);
            }
            catch (Exception e)
            {
                return (null, e.Message);
            }

            RecogDocInfo result = new RecogDocInfo();

            // A root without DocSource is rejected with a format error. Its value also picks which
            // branch below resolves type and department.
            if (doc.Root.Attribute("DocSource") == null)
                return (null, "Ошибка формата");

            var sujectFactory = new SubjectFactory();
            var isb2l = doc.Root.Attribute("DocSource")?.Value == "Диадок";

            result.DоcName = doc.Root.Element("Title")?.Value;
            result.DocNumber = doc.Root.Element("DocumentNumber")?.Value;
            if (DateTime.TryParse(doc.Root.Element("DocumentDate")?.Value, out var date))
                result.DocDate = date;

            result.MainFile = doc.Root.Element("Filename")?.Value;
            // The organization is looked up with the flag true and the counteragent with false. An
            // unknown counteragent is then passed to GetSubject with its INN, KPP and name, and
            // the id it returns is kept.
            result.OrgId = sujectFactory
                .GetSubjectRow(doc.Root.Element("Organization")?.Element("INN")?.Value,
                    doc.Root.Element("Organization")?.Element("KPP")?.Value,
                    true)
                ?.Id;

            result.CounterId = sujectFactory
                .GetSubjectRow(doc.Root.Element("Counteragent")?.Element("INN")?.Value,
                    doc.Root.Element("Counteragent")?.Element("KPP")?.Value,
                    false)
                ?.Id;

            if (!result.CounterId.HasValue)
            {
                result.CounterId = (sujectFactory.GetSubject(new SubjectRow
                {
                    Inn = doc.Root.Element("Counteragent")?.Element("INN")?.Value,
                    Kpp = doc.Root.Element("Counteragent")?.Element("KPP")?.Value,
                    FullName = doc.Root.Element("Counteragent")?.Element("Name")?.Value,
                    ShortName = doc.Root.Element("Counteragent")?.Element("Name")?.Value,
                    Master = false
                }, true));
            }

            // Only the exact values Outbound and Inbound are recognized; anything else, including
            // a missing element, gives None.
            result.Direction = doc.Root.Element("Direction")?.Value == "Outbound" ? ScanDocumentDirection.Outbound :
                doc.Root.Element("Direction")?.Value == "Inbound" ? ScanDocumentDirection.Inbound :
                ScanDocumentDirection.None;

            if (isb2l)
            {
                var type = doc.Root.Element("TypeNamedId")?.Value;
                if (type != null)
                {
                    // In this branch the type id comes from the reverse type mapping for the flow,
                    // and zero is treated as not found.
                    result.DocTypeId = GeneralDocumentTypeFactory.GetReverceLynxType(type, FlowType.DiadocFlow);
                    if (result.DocTypeId == 0)
                        result.DocTypeId = null;
                }
            }
            else
            {
                var type = doc.Root.Element("DocTypeName")?.Value;
                if (type != null)
                {
                    result.DocTypeId = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList()
                        .FirstOrDefault(f => f.Name == type)?.Id;
                }
            }

            if (isb2l)
            {
                var dep = doc.Root.Element("Department")?.Element("DepartmentId")?.Value;
                if (dep != null)
                {
                    // Mapping by department id only considers entries of the same flow.
                    result.DepartmentId = GeneralDepartmentFactory.GetLynxType()
                        .FirstOrDefault(f => f.DepartmentId == dep && f.Flow == FlowType.DiadocFlow)?.GeneralId;
                }
            }
            else
            {
                var dep = doc.Root.Element("Department")?.Element("DepartmentName")?.Value;
                // The head-department name is skipped, leaving DepartmentId null for it. Other
                // names are matched exactly against all general departments.
                if (dep != null && dep != "Головное подразделение")
                {
                    result.DepartmentId = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new int[0])
                        .FirstOrDefault(f => f.Name == dep)?.Id;
                }
            }

            return (result, string.Empty);
        }
    }

    /// <summary>
    /// Holds the attributes the upload methods extract; any field stays null or default when the
    /// source lacks it.
    /// </summary>
    public class RecogDocInfo
    {
        public int? DocTypeId { get; set; }
        public DateTime? DocDate { get; set; }
        public int? OrgId { get; set; }
        public int? CounterId { get; set; }
        public string DocNumber { get; set; }
        public ScanDocumentDirection Direction { get; set; }
        public string DocFunction { get; set; }
        public int? DepartmentId { get; set; }
        public string DоcName { get; set; }
        public string MainFile { get; set; }
    }

    /// <summary>
    /// Pairs a file's full path with a text describing its load state.
    /// </summary>
    public class UploadFileProgress
    {
        public string FullPath { get; set; }
        public string LoadState { get; set; }
    }
}
