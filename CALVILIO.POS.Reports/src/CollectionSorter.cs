/*
 * Orders report items so that those whose selected string equals a chosen name come first, then
 * sorts them by a key in descending order. A sorter object holds the items and both selectors, and
 * each Sort call builds a new deferred query over them.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace CALVILIO.POS.Reports
{
    public static class CollectionSorter
    {
        public static GenericCollectionSorter<TReportItem, TKey> ForDescendingProperty<TReportItem, TKey>(
            IEnumerable<TReportItem> items,
            Func<TReportItem, string> propertySelector, 
            Func<TReportItem, TKey> descendingCriteria)
        {
            return new GenericCollectionSorter<TReportItem, TKey>(items, propertySelector, descendingCriteria);
        }

        public class GenericCollectionSorter<TReportItem, TKey>
        {
            private readonly Func<TReportItem, string> propertySelector;
            private readonly Func<TReportItem, TKey> descendingCriteria;
            private readonly IEnumerable<TReportItem> items;

            public GenericCollectionSorter(
                IEnumerable<TReportItem> items,
                Func<TReportItem, string> propertySelector, 
                Func<TReportItem, TKey> descendingCriteria)
            {
                this.propertySelector = propertySelector;
                this.descendingCriteria = descendingCriteria;
                this.items = items;
            }

            public IEnumerable<TReportItem> Sort(string propertyName)
            {
                // OrderBy is a stable sort, and the comparer only splits items into a matching
                // group and a non-matching group; ThenByDescending then orders the items inside
                // each group. Example: selector values "A","B","A" with keys 1,5,3 and name "A"
                // give keys 3,1 and then 5.
                return items
                    .OrderBy(propertySelector, new PropertyNameComparer(propertyName))
                    .ThenByDescending(descendingCriteria);
            }

            private class PropertyNameComparer : IComparer<string>
            {
                private readonly string orderByName;

                public PropertyNameComparer(string orderByName)
                {
                    this.orderByName = orderByName;
                }

                /// <summary>
                /// Any two non-matching strings compare as equal, so their relative order comes
                /// only from the descending criteria.
                /// </summary>
                public int Compare(string x, string y)
                {
                    if(x == orderByName && y == orderByName)
                        return 0;
                    if(x == orderByName)
                        return -1;
                    if(y == orderByName)
                        return 1;
                    return 0;
                }
            }
        }
    }
}
