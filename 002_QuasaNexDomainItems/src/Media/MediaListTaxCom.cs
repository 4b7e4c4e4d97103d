/*
 * Defines MediaListTaxCom, a plain list of TaxComMediaRow items.
 */
namespace QuasaNex.Domain.Items.Media
{
    using System.Collections.Generic;
    
    public class MediaListTaxCom : List<TaxComMediaRow>
    {

    }
}
