/*
 * Declares a contract with one method that takes a document id and returns nothing, and several
 * methods that take a tag name, optionally with a string, decimal, date or date range, and return
 * lists of document ids.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Interface
{
    public interface ITagDocumentService
    {
        void ShowTagsForm(long docId);
        List<long> DocsByTagName(string tagName);
        List<long> DocsByTagValueString(string tagName,string tagValue);
        List<long> DocsByTagValueDecimal(string tagName,decimal tagValue);
        List<long> DocsByTagValueDateTime(string tagName,DateTime tagValue);
        List<long> DocsByTagValueDateTimeBetween(string tagName,DateTime startDate,DateTime endDate);
    }
}
