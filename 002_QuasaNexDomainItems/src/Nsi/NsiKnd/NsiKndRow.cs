/*
 * NsiKndRow holds a KND code with its description and an FnsRange flag. NsiKndRowList is a plain
 * list of these rows.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Nsi.NsiKnd
{
    public class NsiKndRow
    {
        public int Id { get; set; }
        
        public string Knd { get; set; }

        public string Description { get; set; }

        public bool FnsRange { get; set; }

    }

    public class NsiKndRowList : List<NsiKndRow>
    {
        
    }
}
