/*
 * Supplies the book data for BookExcecutor from an XML file: getExternalData reads args.FileName
 * through XmlDataExtractor and returns the extractor's dictionary.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using DiadocCollation.ExcelExchange;

namespace DiadocCollation
{
    /// <summary>
    /// предназначен для формирования данных о счёт-фактурах купленных и проданных
    /// </summary>
    public class XmlExecutor : BookExcecutor
    {
        public XmlExecutor(BookCollationArgs args) : base(args)
        {
        }
        //==========================================================================
        protected override Dictionary<BookDescriptor, IList<BookProperties>> getExternalData()
        {
            // The extractor is disposed when the block ends, but the returned dictionary is the
            // extractor's own field object and stays usable. Errors from reading the file pass up
            // to the caller.
            Dictionary<BookDescriptor, IList<BookProperties>> retval = null;
            using (XmlDataExtractor xdExtractor = new XmlDataExtractor(args.FileName))
            {
                retval = xdExtractor.extractData();
            }
            return retval;
        }
    }
}
