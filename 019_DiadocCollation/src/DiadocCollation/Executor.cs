/*
 * Base class for the collation executors. The constructor keeps the arguments and creates the
 * ExcelData for them, and each subclass implements execute to join those Excel rows with another
 * source. dateBetween is the shared inclusive filter on the Excel date.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using Items = QuasaNex.Domain.Items.Diadoc;

namespace DiadocCollation
{
    public abstract class Executor
    {
        protected readonly CollationArgs args;

        // _xlData - данные из ExcelExchange
        protected readonly ExcelData _xlData;

        /// <summary>
        /// Filled lazily from the Excel rows; unlike DiadocData.guids, empty Guids are kept.
        /// </summary>
        string[] _excelDiadocGuids;

       
        //==========================================================================
        public abstract List<OrgDocGuid> execute();

        //==========================================================================
        public Executor(CollationArgs args)
        {
            this.args = args;
            _xlData = new ExcelData(args); 
        }
        //==========================================================================
        private string[] excelDiadocGuids
        {
            get
            {
                if (_excelDiadocGuids == null)
                {
                    _excelDiadocGuids = _xlData.orgDocs.Select(s => s.Guid).ToArray();
                }
                return _excelDiadocGuids;
            }
        }
        //==========================================================================
        protected bool dateBetween(DateTime? dt)
        {
            // A row without a date is excluded, and both bounds are inclusive.
            return (dt.HasValue && (dt.Value >= args.dt1) && (dt.Value <= args.dt2));
        }
    }
}
