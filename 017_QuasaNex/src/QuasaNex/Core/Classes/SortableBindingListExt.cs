/*
 * Adds property-based sorting to BindingList, so bound controls can request a sort through
 * IBindingList and read back its state. Sort(name, direction) does the same by property name.
 * Sorting reorders the wrapped List<T> in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuasaNex.Core.Classes
{
    public class SortableBindingListExt<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        public bool IsSorted => _isSorted;
        public PropertyDescriptor SortProperty => _sortProperty;
        public ListSortDirection SortDirection => _sortDirection;

        public SortableBindingListExt()
        {
        }

        public SortableBindingListExt(List<T> list) : base(list)
        {
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => _isSorted;
        protected override PropertyDescriptor SortPropertyCore => _sortProperty;
        protected override ListSortDirection SortDirectionCore => _sortDirection;

        /// <summary>
        /// The cast holds because both constructors give the base a List&lt;T&gt;. Nulls sort first
        /// when ascending and last when descending. Other values go through
        /// Comparer&lt;object&gt;.Default, which needs IComparable values and throws otherwise.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            ((List<T>)Items).Sort((x, y) =>
            {
                var xValue = prop.GetValue(x);
                var yValue = prop.GetValue(y);

                //вот тут используем лямбда-выражения
                int valueResult =
                    xValue == null ?
                        (yValue == null ? 0 : -1) :	//x is null
                        (yValue == null ? 1 :	//y is null
                        Comparer<object>.Default.Compare(xValue, yValue));	//neither is null

                return direction == ListSortDirection.Ascending ?
                    valueResult :
                    -valueResult;
            });

            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            // Tells bound views to re-read the whole list.
            ResetBindings();
        }

        protected override void RemoveSortCore()
        {
            // Only the flag is cleared; the items keep their sorted order.
            _isSorted = false;
        }

        public void Sort(string property, ListSortDirection direction)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(T));
            // An unknown name yields a null descriptor, which fails once two items are compared.
            PropertyDescriptor pd = pdc[property];

            ApplySortCore(pd, direction);
        }
    }
}
