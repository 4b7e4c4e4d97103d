/*
 * Loads the Diadoc collation rows for a date range and direction, and derives the organisation
 * name behind them. The constructor sets ApplicationProperty.CustomConnectionString to the
 * SafeKeepEntities connection string from QuasaNex.exe.config, so it is in place before any
 * factory call here. Collations loads the list once, on its first read, and in the same step fills
 * Organization from the first row with a positive FlowId. guids is built from Collations on its
 * own first read. Until one of those two is read, Organization returns null.
 */
using System;
using System.IO;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;

using Data = RalleRo.Data.Factories.FactFlows;
using Items = QuasaNex.Domain.Items.Diadoc;
using SubjectEntities = RalleRo.Data.Factories.Subject;
using SubjectItems = QuasaNex.Domain.Items.Subject;
using DocFlowEntities = RalleRo.Data.Factories.FactFlows;
using DocFlowItems = QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Core;

namespace DiadocCollation
{
    public class DiadocData
    {
        /// <summary>
        /// Supplies the date bounds and the direction used in the database query.
        /// </summary>
        CollationArgs args;

        private string[] _guids;
        private string _organization;
        private const string cSafeKeepEntities = "SafeKeepEntities";
        /// <summary>
        /// Null means not loaded yet; both Collations and getDiadocCollations assign it.
        /// </summary>
        private IList<Items.DiadocCollation> _lst;


        private DateTime dt1, dt2;

        //==========================================================================
        public DiadocData(CollationArgs args)
        {
            this.args = args;

            _lst = null;
            _guids = null;

            ApplicationProperty.CustomConnectionString = quasaNexConnectionString();
        }
        //==========================================================================
        public string[] guids
        {
            get
            {
                if (_guids == null)
                {
                    // Rows whose Guid is null or empty are dropped, so the array can be shorter
                    // than Collations. The result is cached, so later changes to the list do not
                    // show up in it.
                    _guids = Collations.Select(s => s.Guid).Where(w => !string.IsNullOrEmpty(w)).ToArray();
                }
                return _guids;
            }
        }
        //==========================================================================
        public IList<Items.DiadocCollation> Collations
        {
            get
            {
                if (_lst == null)
                {
                    // _lst must be set before findOrganization runs, because that method reads the
                    // field, not the property.
                    _lst = getDiadocCollations();
                    _organization = findOrganization();
                }

                return _lst;
            }
        }
        //==========================================================================
        public string Organization { get { return _organization; } }
        //==========================================================================
        private string extractGUID(string PathUrl)
        {
            string guid = string.Empty;
            // Takes the text after the last '&', then the text after the last '='. For
            // "a=1&id=XYZ" that is "XYZ", and a string with neither character comes back whole.
            return PathUrl.Split(new char[] { '&' }).Last().Split(new char[] { '=' }).Last();
        }
        //==========================================================================
        private string quasaNexConnectionString()
        {
            string retval = string.Empty;

            // The path is relative to the current working directory, so if the program starts from
            // another folder the file is not found and the connection string stays empty.
            if (File.Exists(@".\QuasaNex.exe.config"))
            {
                var cfg = ConfigurationManager.OpenExeConfiguration(@".\QuasaNex.exe");
                var section = cfg.GetSection("connectionStrings") as ConnectionStringsSection;
                if ((section != null) && (section.ConnectionStrings.Count > 0))
                {
                    // A missing entry, an empty section or a missing file each give an empty
                    // string, not an exception.
                    var css = section.ConnectionStrings[cSafeKeepEntities];
                    if (css != null)
                    {
                        retval = css.ConnectionString;
                    }
                }
            }

            return retval;
        }
        //==========================================================================
        private IList<Items.DiadocCollation> getDiadocCollations()
        {
            RalleRo.Data.Factories.FactFlows.DiadocFlowFactory factory = new Data.DiadocFlowFactory();
            // The bounds and the direction all come from args.
            _lst = factory.GetDiadocCollationListByDateDirection(args.dt1, args.dt2, args.Direction);

            return _lst;
        }
        //==========================================================================
        private bool isRightDocumentDate(string date)
        {
            DateTime dt;
            // Empty or unparseable text counts as outside the range; TryParse follows the current
            // culture.
            if (string.IsNullOrEmpty(date) || !(DateTime.TryParse(date, out dt)))
            {
                return false;
            }

            // Both bounds are inclusive.
            return (dt >= dt1) && (dt <= dt2);
        }
        //==========================================================================
        private string findOrganization()
        {
            string res = string.Empty;
            if (_lst != null)
            {
                // Rows with FlowId 0 or below are skipped; if no row qualifies, the result is an
                // empty string.
                var first = _lst.FirstOrDefault(d => d.FlowId > 0);
                if (first != null)
                {
                    res = findOrganizationByFlowId(first.FlowId);
                }
            }
            return res;
        }
        //==========================================================================
        public string findOrganizationByFlowId(long flowId)
        {
            string res = string.Empty;
            // Any lookup step can come back empty: no brief data, no OrgId or no subject row each
            // give an empty string.
            DocFlowItems.DocFlowBriefData brief = new DocFlowEntities.DocFlowFactory().GetSingleDocumentBriefData(flowId);
            if (brief != null)
            {
                if (brief.OrgId.HasValue)
                {
                    long orgId = brief.OrgId.Value;

                    SubjectItems.SubjectRow subject = new SubjectEntities.SubjectFactory().GetSubjectRowByOrgId(orgId);
                    if (subject != null)
                    {
                        res = subject.ShortName;
                    }
                }
            }
            return res;
        }
    }
}
