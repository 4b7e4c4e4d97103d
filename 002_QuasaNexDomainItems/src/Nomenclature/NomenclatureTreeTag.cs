/*
 * NomenclatureTreeTag carries the state of a nomenclature tree node: level, optional id, year,
 * enabled flag, document count and index. NomenclatureTreeFolderTag adds SpecialProps for folder
 * nodes.
 */
using QuasaNex.Domain.Items.ObjectFolders; 

namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomenclatureTreeTag
    {
        public NomencTreeLevel TreeLevel { get; set; }

        public int? Id { get; set; }

        public int Year { get; set; }

        public bool Enabled { get; set; }

        public int? DocCount { get; set; }

        public string NomencIdx { get; set; }
    }

    public class NomenclatureTreeFolderTag : NomenclatureTreeTag
    {
        public SpecialProps Special { get; set; }
    }
}
