/*
 * Supplies a fixed sheet map of two worksheet names as sheetDescriptor objects, with the first
 * data row set to 2 for each.
 */
using System.Collections.Generic;
using ODbgd = System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<DiadocCollation.OrgDocGuid>>;

namespace DiadocCollation.ExcelExchange
{
    public class DbgHelper
    {
        #region public fields
        public const int cInFirstRowNo = 2;
        public const int cOutFirstRowNo = 2;
        public const string cIncoming = "Входящие 1-кв";
        public const string cOutcoming = "Diadoc за 1кв-05.05.25";
        #endregion public fields

        #region public methods


        /// <summary>
        /// Builds a new array on each call, so a caller can change the returned descriptors without
        /// affecting later calls.
        /// </summary>
        public static sheetDescriptor[] getSheetDescriptors()
        {
            sheetDescriptor[] res = new sheetDescriptor[] {
                new sheetDescriptor() { Name = cIncoming,  startRowNo = cInFirstRowNo },
                new sheetDescriptor() { Name = cOutcoming,  startRowNo = cOutFirstRowNo }
            };
            return res;
        }
        #endregion public methods
    }
}
