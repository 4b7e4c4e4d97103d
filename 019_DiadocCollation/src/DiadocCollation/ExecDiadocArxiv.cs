/*
 * Compares the Excel rows inside the date range of args with the Diadoc collation rows, matching
 * them by Guid. execute does a left outer join: each Excel row gives one OrgDocGuid per matching
 * collation. When there is no match it gives one row with FlowId -1 and empty archive fields.
 * Reading Collations during execute triggers the database load, which also fills OrganizationName.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Items = QuasaNex.Domain.Items.Diadoc;

namespace DiadocCollation
{
    public class ExecDiadocArxiv : Executor
    {
        // _diadocData - данные из Диадок

        private readonly DiadocData _diadocData;

        //==========================================================================
        public ExecDiadocArxiv(CollationArgs args) : base(args)
        {
            _diadocData = new DiadocData(args);
        }
        //==========================================================================
        private string[] dbDiadoc { get { return _diadocData.guids; } }
        /// <summary>
        /// Returns null until execute, or another read of the collations, has run.
        /// </summary>
        public string OrganizationName { get { return _diadocData == null ? string.Empty : _diadocData.Organization; } }
        public string findOrganizationNameByFlowId(long flowId) => _diadocData.findOrganizationByFlowId(flowId);
        //==========================================================================
        public override List<OrgDocGuid> execute()
        {
            // A Guid that appears twice among the collations gives two result rows for one Excel
            // row.
            return (from xl in _xlData.orgDocs where dateBetween(xl.xlDate)
                    join dd in _diadocData.Collations on xl.Guid equals dd.Guid into lj
                    from d in lj.DefaultIfEmpty()
                    select new { xl, d })
                    .Select(s => new OrgDocGuid()
                    {
                        Org = s.xl.Org,
                        Doc = s.xl.Doc,
                        URL = s.xl.URL,
                        Status = s.xl.Status,
                        FlowId = s.d == null ? -1 : s.d.FlowId,
                        arxDoc = s.d == null ? string.Empty : s.d.Title,
                        arxStatus = s.d == null ? string.Empty : s.d.StatusRus,
                        arxOrg = s.d == null ? string.Empty : s.d.OrgName,
                        arxType = s.d == null ? string.Empty : s.d.Type,
                        arxLoadDate = s.d == null ? (DateTime?)null : s.d.LoadDate
                    }).ToList();
        }
    }
    //==========================================================================
   
}
