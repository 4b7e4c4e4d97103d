using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Subject
{
    /// <summary>
    /// An organization (own organization when Master) or a counteragent.
    /// </summary>
    public class SubjectRow
    {
        public int Id { get; set; }
        public string ShortName { get; set; }
        public string FullName { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Ogrn { get; set; }
        public bool Master { get; set; }
        public bool ForeignTin { get; set; }
        public bool HasDiadocKey { get; set; }
    }

    public class SubjectList : List<SubjectRow> { }

    /// <summary>
    /// An organization with its Diadoc identifiers, boxes and departments.
    /// </summary>
    public class SubjectDiadocRow : SubjectRow
    {
        public string OrgId { get; set; }
        public string FnsParticipantId { get; set; }
        public bool IsRoaming { get; set; }
        public List<DiadocBoxes> Boxes { get; set; } = new List<DiadocBoxes>();
        public List<DiadocDepartmens> Departments { get; set; } = new List<DiadocDepartmens>();
    }

    public class DiadocBoxes
    {
        public int Id { get; set; }
        public string BoxId { get; set; }
        public string BoxIdGuid { get; set; }
        public string Title { get; set; }
    }

    public class DiadocDepartmens
    {
        public string DepartmentId { get; set; }
        public string ParentDepartmentId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Kpp { get; set; }
        public DateTime? CreationTimestamp { get; set; }
    }

    /// <summary>
    /// An organization known to SBIS.
    /// </summary>
    public class SbisSubjectRow : SubjectRow
    {
        public string BranchCode { get; set; }
    }

    /// <summary>
    /// A TaxCom subscriber linked to an organization.
    /// </summary>
    public class SubjectTaxComRow
    {
        public long SubjectTaxCom_Id { get; set; }
        public int? Subject_Id { get; set; }
        public string TaxComId { get; set; }
        public string FnsParticipantId { get; set; }
    }

    /// <summary>
    /// An organization profile with its Diadoc API key.
    /// </summary>
    public class ProfileSubject
    {
        public int Id { get; set; }
        public int? SubjectId { get; set; }
        public string DiadocApiKey { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string ShortName { get; set; }
        public string DisplayName { get; set; }
        public List<CertificateInnRow> CertificateInnRows { get; set; } = new List<CertificateInnRow>();
    }

    /// <summary>
    /// A certificate owner's INN bound to a profile.
    /// </summary>
    public class CertificateInnRow
    {
        public int Id { get; set; }
        public int ProfileId { get; set; }
        public string Inn { get; set; }
        public string SubjectInfo { get; set; }
    }
}
