/*
 * A sortable binding list that keeps the sequence it was built from, so it can show only the items
 * a specification accepts and later show them all again. Each rebuild turns off list-change events
 * while clearing and re-adding, then raises one Reset event so bound controls refresh once instead
 * of once per item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CALVILIO.Common.Specification;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class FilteredBindingList<TElement> : SortableBindingList<TElement>
    {
        /// <summary>
        /// The sequence is enumerated again on every FilterBy and RemoveFilter, so items added to
        /// the list directly are lost on the next rebuild.
        /// </summary>
        private readonly IEnumerable<TElement> originalValues;

        public FilteredBindingList(IEnumerable<TElement> enumerable)
            : base(enumerable)
        {
            originalValues = enumerable;
        }

        public void FilterBy(ISpecification<TElement> specification)
        {
            RaiseListChangedEvents = false;
            ClearItems();

            foreach (var value in originalValues )
            {
                if (specification.IsSatisfiedBy(value))
                {
                    Add(value);
                }
            }

            RaiseListChangedEvents = true;
            // A single Reset with index -1 tells bound controls to reload the whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public void RemoveFilter()
        {
            RaiseListChangedEvents = false;
            ClearItems();
            AddRange(originalValues);

            RaiseListChangedEvents = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
