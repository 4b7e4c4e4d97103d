/*
 * Modes of the main tree viewer: by year, by organization, both, by nomenclature, last loaded, or
 * Bank of Russia correspondence.
 */
namespace QuasaNex.MainTreeViewer
{
    public enum TreeViewMode
    {
        YearView = 0,
        OrganizationView = 1,
        LastLoaded = 2,
        OrganizationYearView = 3,
        NomenclatureView = 4,
        BankOfRussiaCorrespondence = 5
    }
}
