/*
 * Plain record of a document in a scheme: a string Id, the name and date as text, a deletion flag,
 * a key-document flag and a note.
 */
namespace QuasaNex.Domain.Items.Scheme
{
    public class DocumentToScheme
    {
        #region свойства
        public string Id { get; set; }
        public string DocumentName { get; set; }
        public string DocumentDate { get; set; }
        public bool IsDocumentDeleted { get; set; }
        public bool KeyDocument { get; set; }
        public string Note { get; set; }
        #endregion
    }
}
