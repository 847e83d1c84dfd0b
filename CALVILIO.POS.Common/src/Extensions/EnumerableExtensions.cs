using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Determines whether none of the elements of a sequence exists or satisfies a condition.
        /// </summary>
        public static bool None<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            return !items.Any(predicate);
        }

        /// <summary>
        /// Every item is tried even after one fails. Returns true only if each item was new, so a
        /// duplicate in items also gives false.
        /// </summary>
        public static bool AddAll<T>(this ISet<T> set, IEnumerable<T> items)
        {
            bool add = true;
            foreach (T item in items)
            {
                add &= set.Add(item);
            }

            return add;
        }

        /// <summary>
        /// Every item is tried. Returns true only if each one was present before removal.
        /// </summary>
        public static bool RemoveAll<T>(this ISet<T> set, IEnumerable<T> items)
        {
            bool remove = true;
            foreach (T item in items)
            {
                remove &= set.Remove(item);
            }

            return remove;
        }

        /// <summary>
        /// Selects a value from the first element of a sequence.
        /// </summary>
        /// <exception cref="ArgumentNullException">values is null.</exception>
        /// <exception cref="InvalidOperationException">values is empty.</exception>
        /// <exception cref="NullReferenceException">selector is null.</exception>
        public static R SelectFirst<T, R>(this IEnumerable<T> values, Func<T, R> selector) where T : class
        {
            var first = values.First();
            return selector.Invoke(first);
        }

        /// <summary>
        /// Selects a value from the first element of a sequence or the default one.
        /// </summary>
        /// <exception cref="ArgumentNullException">values is null.</exception>
        /// <exception cref="NullReferenceException">selector is null and values is not empty.</exception>
        public static R SelectFirstOrDefault<T, R>(this IEnumerable<T> values, Func<T, R> selector) where T : class
        {
            var first = values.FirstOrDefault();
            // A null first element is treated like an empty sequence. The selector is not called
            // and default is returned.
            return first == null ? default : selector.Invoke(first);
        }

        /// <summary>
        /// Returns the minimum value in a sequence of items.
        /// </summary>
        /// <returns>The minimum value in the sequence or the default value if the sequence is empty.</returns> 
        /// <exception cref="ArgumentNullException"><paramref name="list"/> is <c>null</c>.</exception>
        public static T MinOrDefault<T>(this IEnumerable<T> list)
        {
            // Min throws on an empty sequence of value types, so this guard returns default
            // instead, e.g. 0 for int. The source is enumerated twice.
            if (!list.Any())
                return default;
            return list.Min();
        }

        /// <summary>
        /// Returns the maximum value in a sequence of items.
        /// </summary>
        /// <returns>The maximum value in the sequence or the default value if the sequence is empty.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="list"/> is <c>null</c>.</exception>
        public static T MaxOrDefault<T>(this IEnumerable<T> list)
        {
            if (!list.Any())
                return default;
            return list.Max();
        }

        /// <summary>
        /// Returns the minimum value in a sequence of items.
        /// </summary>
        /// <returns>The minimum value in the sequence or the default value if the sequence is empty.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="list"/> is <c>null</c>.</exception>
        public static R MinOrDefault<T, R>(this IEnumerable<T> list, Func<T, R> selector)
        {
            // Same empty guard as above. Default here is that of the selected type.
            if (!list.Any())
                return default;
            return list.Min(selector);
        }

        /// <summary>
        /// Returns the maximum value in a sequence of items.
        /// </summary>
        /// <returns>The maximum value in the sequence or the default value if the sequence is empty.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="list"/> is <c>null</c>.</exception>
        public static R MaxOrDefault<T, R>(this IEnumerable<T> list, Func<T, R> selector)
        {
            if (!list.Any())
                return default;
            return list.Max(selector);
        }

        /// <summary>
        /// Returns distinct elements from a sequence, selecting a field as comparer.
        /// </summary>
        /// <param name="list">List to select distincts from.</param>
        /// <param name="selector">Selector function.</param>
        public static IEnumerable<R> Distinct<T, R>(this IEnumerable<T> list, Func<T, R> selector)
        {
            // Returns the distinct selected values, not the source elements they came from.
            return list.Select(selector).Distinct();
        }

        /// <summary>
        /// Determine whether or not this is a subset of the specified collection (see also <see cref="Enumerable.Except{TSource}(IEnumerable{TSource},IEnumerable{TSource},IEqualityComparer{TSource})"/>)
        /// </summary>
        /// <typeparam name="T">the element type of the collection</typeparam>
        /// <param name="subset">The first collection</param>
        /// <param name="set">The second collection</param>
        /// <returns>True if the this is a subset of the specified collection, false otherwise</returns>
        public static bool IsASubsetOf<T>(this IEnumerable<T> subset, IEnumerable<T> set)
        {
            // Except works as a set, so duplicates are ignored. An empty sequence is always a
            // subset.
            return !subset.Except(set).Any();
        }

        /// <summary>
        /// Splits into lists of count items, and the last one may be shorter. For example, 7 items
        /// with count 3 give 3, 3 and 1.
        /// </summary>
        public static IEnumerable<List<T>> Partition<T>(this IEnumerable<T> source, int count)
        {
            var items = new List<T>(count);
            foreach (var item in source)
            {
                items.Add(item);
                if (items.Count == count)
                {
                    yield return items;
                    // A new list is created rather than cleared, because the caller still holds
                    // the one just yielded.
                    items = new List<T>(count);
                }
            }

            // An empty source yields no lists at all.
            if (items.Any())
            {
                yield return items;
            }
        }
    }
}
