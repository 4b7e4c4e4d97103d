/*
 * Maps direction keys to Russian display names in a static dictionary. Reading a key that is not
 * in the table through the indexer throws KeyNotFoundException, so TryGetValue suits keys that may
 * be absent.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Document
{
    public class DocumentDirection
    {
        public DocumentDirection()
        {}

        public static Dictionary<string, string> Direction = new Dictionary<string, string>()
        {
           {"UnknownDocumentDirection","Неизвестно"},    
           {"Inbound","Входящий"},     
           {"Outbound","Исходящий"},     
           {"Internal","Внутренний"},     
           {"None","Отсутствует"},     
        };

    }
}
