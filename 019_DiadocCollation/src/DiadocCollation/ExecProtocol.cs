/*
 * Matches Excel rows against rows from the exchange protocol file, both read through ExcelData.
 * The protocol side is first limited to rows whose Direction equals argsProtocol.StrDirection and
 * whose date lies in the protocol range. It is then left-outer-joined on Guid to the Excel rows
 * that fall in their own range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation
{
    public class ExecProtocol : Executor
    {
        //_xlData - данные из ExcelExchange

        // _protocolData - данные из файла Протокола обмена
        private readonly ExcelData _protocolData;
        //==========================================================================
        private readonly CollationArgs argsProtocol;

        //==========================================================================
        public ExecProtocol(CollationArgs args, CollationArgs argsProtocol) : base(args)
        {
            this.argsProtocol = argsProtocol;
            // The base constructor has already created _xlData from args before this line runs.
            _protocolData = new ExcelData(argsProtocol); 
        }
        //==========================================================================
        protected bool protocolDateBetween(DateTime? dt)
        {
            // Both ends are inclusive, and a null date never matches.
            return dt.HasValue && (dt.Value >= argsProtocol.dt1) && (dt.Value <= argsProtocol.dt2);
        }
        //==========================================================================
        public override List<OrgDocGuid> execute()
        {
            // Unmatched Excel rows keep empty archive strings. FlowId is not set here, so it stays
            // 0, and arxLoadDate stays null.
            var left = from xl in _xlData.orgDocs where dateBetween(xl.xlDate)   
                        join pd in _protocolData.orgDocs.Where(w => argsProtocol.StrDirection == w.Direction && protocolDateBetween(w.xlDate)) on xl.Guid equals pd.Guid into lj
                        from p in lj.DefaultIfEmpty()
                        select new { xl, p };

            var grouping = left.Select(s => new OrgDocGuid()
            {
                Org = s.xl.Org,
                Doc = s.xl.Doc,
                URL = s.xl.URL,
                Status = s.xl.Status,
                arxDoc = s.p == null ? string.Empty : s.p.Doc,
                arxStatus = s.p == null ? string.Empty : s.p.Status,
                arxOrg = s.p == null ? string.Empty : s.p.Org,
                arxType = s.p == null ? string.Empty : s.p.DocType,
            });

            return grouping.ToList();
        }
    }
}
