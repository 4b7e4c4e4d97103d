/*
 * Holds one dossier document type with its type name, order number and simple name.
 */
namespace QuasaNex.Domain.Items.Dossier
{
    public class DossierDocTypeRow
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
        public int OrderNum { get; set; }
        public string SimpleName { get; set; }
        public DossierDocTypeRow()
        { }
    }
}
