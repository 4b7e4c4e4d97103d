using System;
using System.Collections.Generic;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Interface;
using QuasaNex.Services.Tag.Forms;

namespace QuasaNex.Services.Tag
{
    /// <summary>
    /// The document tags service the cards resolve as ITagDocumentService: the tags form of a
    /// document and the searches of documents by tag, over TagFactory.
    /// </summary>
    public class TagDocumentService : ITagDocumentService
    {
        private readonly TagFactory _factory = new TagFactory();

        public void ShowTagsForm(long docId)
        {
            using (var form = new TagRelDocumentListForm(docId))
                form.ShowDialog();
        }

        public List<long> DocsByTagName(string tagName) => _factory.DocsByTagName(tagName);

        public List<long> DocsByTagValueString(string tagName, string tagValue) => _factory.DocsByTagValueString(tagName, tagValue);

        public List<long> DocsByTagValueDecimal(string tagName, decimal tagValue) => _factory.DocsByTagValueDecimal(tagName, tagValue);

        public List<long> DocsByTagValueDateTime(string tagName, DateTime tagValue) => _factory.DocsByTagValueDateTime(tagName, tagValue);

        public List<long> DocsByTagValueDateTimeBetween(string tagName, DateTime startDate, DateTime endDate) =>
            _factory.DocsByTagValueDateTimeBetween(tagName, startDate, endDate);
    }
}
