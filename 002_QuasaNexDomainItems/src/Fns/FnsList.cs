/*
 * Defines FnsList, a plain list of ExternRow items with no behaviour of its own.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Fns
{
    public class FnsList: List<ExternRow>
    {
        public FnsList()
        {
        }
    }
}
