/*
 * View modes of the nomenclature forms: Simple or Selection.
 */
namespace QuasaNex.Forms.NomenclatureForms
{
    public enum NomencViewMode
    {
        Simple = 0,
        Selection = 1
    }
}
