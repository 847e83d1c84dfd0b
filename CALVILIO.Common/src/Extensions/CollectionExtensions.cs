/*
 * Collection helpers: order-sensitive list comparison, order-free dictionary comparison, duplicate
 * detection, an inline for-each that returns its input, and a shallow array copy. Every comparison
 * goes through object.Equals, so element types decide what counts as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.ExceptionHandling;

namespace CALVILIO.Common.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Lists are equal when they are the same instance, or have the same count and Equals holds
        /// position by position; [1,2] against [2,1] is false.
        /// </summary>
        public static bool StrictEquals<T>(this IList<T> list1, IList<T> list2)
        {
            if (ReferenceEquals(list1, list2))
            {
                return true;
            }

            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (int i = 0; i < list1.Count; i++)
            {
                if (!Equals(list1[i], list2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Equal counts plus every key of dict1 being found in dict2 with an equal value mean dict2
        /// has no extra keys, so {a:1,b:2} equals {b:2,a:1}.
        /// </summary>
        public static bool StrictEquals<T, U>(this IDictionary<T, U> dict1, IDictionary<T, U> dict2)
        {
            if (ReferenceEquals(dict1, dict2))
            {
                return true;
            }

            if (dict1.Count != dict2.Count)
            {
                return false;
            }

            foreach (T key in dict1.Keys)
            {
                U value2;
                if (!dict2.TryGetValue(key, out value2) || !Equals(dict1[key], value2))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the sequence once so it is enumerated only a single time, then compares every
        /// pair with Equals; this needs no GetHashCode but costs n(n-1)/2 comparisons.
        /// </summary>
        public static bool HasDuplicates<T>(this IEnumerable<T> enumerable)
        {
            List<T> items = new List<T>(enumerable);
            for (int i = 0; i < items.Count; i++)
            {
                for (int j = i + 1; j < items.Count; j++)
                {
                    if (Equals(items[i], items[j]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the action on every item right away and returns the same sequence for chaining; a
        /// lazy sequence will be enumerated again by whoever reads the result.
        /// </summary>
        public static IEnumerable<T> Each<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
            return items;
        }

        /// <summary>
        /// Shallow copy: for reference types both arrays point to the same objects.
        /// </summary>
        public static T[] Copy<T>(this T[] source)
        {
            T[] dest = new T[source.Length];
            Array.Copy(source, dest, source.Length);
            return dest;
        }        
    }
}
