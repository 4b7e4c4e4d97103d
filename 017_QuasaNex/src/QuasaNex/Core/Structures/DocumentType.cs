/*
 * Maps three scan document type codes to their display names; each instance has its own
 * dictionary.
 */
using System.Collections.Generic;

namespace QuasaNex.Core.Structures
{
    public class DocumentType
    {
        public Dictionary<string, string> ScanDocumentType = new Dictionary<string, string>()
        {
            { "ScanCopy", "Скан-копия" },
            { "Check", "Электронный чек" },
            { "Others", "Прочие документы" }
        };
    }
}
