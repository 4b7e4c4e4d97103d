/*
 * Copies the sequence into a new list and wraps it, so sorting the result never reorders the
 * source.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace QuasaNex.Core.Classes
{
    public static class EnumerableExtensions
    {
        public static BindingList<T> ToSortableBindingList<T>(this IEnumerable<T> source)
        {
            return new SortableBindingListExt<T>(source.ToList());
        }
    }
}
