/*
 * Wraps one scheme XML string, parsed once in the constructor, and reads or edits the File
 * elements that list its documents. The remove, attribute and append methods change the parsed
 * document in place, so later calls on the same instance see earlier edits, while Scheme keeps the
 * original text. The editing methods return the serialized result.
 */
using NLog;
using QuasaNex.Domain.Items.Scheme;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RalleRo.Data.Factories.FactSchemes
{
    public class SchemeXmlHelper
    {
        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The parsed document, null after a failed parse; it can be replaced wholesale through
        /// XDoc.
        /// </summary>
        private XDocument xDoc;

        public SchemeXmlHelper(string scheme)
        {
            Scheme = scheme;
            // A parse failure leaves xDoc null; the count and ids methods then return their
            // empty result, the root attribute is not set, and the remove and append methods
            // return the scheme unchanged, instead of throwing.
            InitXml();
        }

        private void InitXml()
        {
            try
            {
                xDoc = XDocument.Load(new StringReader(Scheme));
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        public string Scheme { get; }

        public XDocument XDoc
        {
            get => xDoc;
            set => xDoc = value;
        }

        public int GetDocumentCount()
        {
            var retValue = 0;
            if (xDoc != null)
            {
                // Counts File elements at any depth under the root, not only its direct children.
                retValue = xDoc.Root.Descendants("File").Count();
            }
            return retValue;
        }

        public long[] GetDocumentsIds()
        {
            // Stays null, not an empty array, when there is no parsed document; a non-numeric File
            // value makes long.Parse throw.
            long[] retValue = null;
            if (xDoc != null)
            {
                retValue = xDoc.Root.Descendants("File")
                    .Select(s => s.Value)
                    .Aggregate(new List<long>(), (o, a) =>
                    {
                        o.Add(long.Parse(a));
                        return o;
                    })
                    .ToArray();
            }
            return retValue;
        }

        public string RemoveDocuments(long[] ids)
        {
            if (xDoc != null)
            {
                // Each File value is parsed as a long for the match, so a non-numeric value throws
                // FormatException.
                xDoc.Root.Descendants("File").Where(w => ids.Contains(long.Parse(w.Value))).Remove();
            }
            return xDoc?.ToString() ?? Scheme;
        }

        private static void setAttribValue(XElement xe, string name, string value, bool required = false)
        {
            // The non-short-circuit | still means value non-empty or required; with required
            // false, an empty or null value leaves any existing attribute untouched.
            if (!string.IsNullOrEmpty(value) | required)
            {
                xe.SetAttributeValue(name, value);
            }
        }

        public void setRootAttribute(string name, string value)
        {
            if (xDoc != null)
            {
                setAttribValue(xDoc.Root, name, value);
            }
        }

        public string AppendDocuments(IEnumerable<DocumentToScheme> docsToAppend)
        {
            if (xDoc != null)
            {
                // Example: with File 5 already present and incoming ids "5", "7" and "x", "x" is
                // dropped because it does not parse and "5" is already listed. Only a File element
                // with value 7 is added to the root.
                var docIdsToAppend = docsToAppend.Aggregate(new List<long>(), (lst, dts) =>
                {
                    if (long.TryParse(dts.Id, out var id))
                    {
                        lst.Add(id);
                    }
                    return lst;
                }).ToArray();
                var docIds = GetDocumentsIds();
                var idsToAppend = docIdsToAppend.Where(id => !docIds.Contains(id)).Select(l => l.ToString()).ToArray();
                foreach (var newDoc in docsToAppend.Where(d => idsToAppend.Contains(d.Id)))
                {
                    var xElem = new XElement("File");
                    xElem.SetValue(newDoc.Id);
                    setAttribValue(xElem, "FileName", newDoc.DocumentName);
                    setAttribValue(xElem, "DocDate", newDoc.DocumentDate);
                    // Boolean text is never empty, so these two attributes are always written.
                    setAttribValue(xElem, "IsDocumentDeleted", newDoc.IsDocumentDeleted.ToString());
                    setAttribValue(xElem, "KeyDocument", newDoc.KeyDocument.ToString());
                    setAttribValue(xElem, "Note", newDoc.Note);
                    xDoc.Root.Add(xElem);
                }
            }
            return xDoc?.ToString() ?? Scheme;
        }
    }
}
