/*
 * Treats each tuple as a (parent, child) pair and follows parents upward from an item until
 * reaching one that is no one's child. That ancestor is returned. Each recursive step works on a
 * copy with the used pair removed.
 */
using CALVILIO.Common.DBC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Common.Extensions
{
    public static class TupleExtensions
    {
        public static T GetRoot<T>(this IEnumerable<Tuple<T, T>> tuples, T item)
        {
            // SingleOrDefault throws if item is the child in more than one tuple. A null result
            // means item is a child in none, which fails the requirement.
            Check.Require(tuples.SingleOrDefault(x => Equals(x.Item2, item)) != null,
                "item sólo debe existir en una tupla como hijo");

            var initTuple = tuples.Single(x => Equals(x.Item2, item));
            // If the parent never appears as a child, it is the root. For example, with
            // (A,B),(B,C) and item C, the parent B is a child of A, so the search continues.
            if (!tuples.Any(x => Equals(x.Item2, initTuple.Item1)))
            {
                return initTuple.Item1;
            }

            // The recursion runs on a copy, so the caller's sequence is never modified. Removing
            // the pair just followed shrinks the list at each level. In the example, GetRoot(B) on
            // [(A,B)] returns A.
            var clone = tuples.ToList();
            clone.Remove(initTuple);

            return clone.GetRoot(initTuple.Item1);
        }
    }
}
