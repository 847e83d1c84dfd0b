/*
 * Extension methods that join two sequences on matching keys, keeping items that have no partner
 * on the other side, with null or default standing in for the missing partner.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class LinqExtensions
    {
        public static IEnumerable<TResult> FullOuterJoin<TLeft, TRight, TKey, TResult>(
            this IEnumerable<TLeft> left,
            IEnumerable<TRight> right,
            Func<TLeft, TKey> leftKeySelector,
            Func<TRight, TKey> rightKeySelector,
            Func<TLeft, TRight, TResult> resultSelector)
            where TLeft : class
            where TRight : class
        {
            // Both inputs are read into lookups first; the right sequence is then read again for
            // right-only items, and the left sequence again for the main pass.
            var rightLookup = right.ToLookup(rightKeySelector);
            var leftLookup = left.ToLookup(leftKeySelector);

            // Right items whose key has no left match become (null, right) results.
            var rightOnly = right
                .Where(item => !leftLookup.Contains(rightKeySelector(item)))
                .Select(item => resultSelector(null, item));

            // The output lists the left items first, in order, each paired with every right match.
            // Example: left keys {1,2}, right keys {2,3} give (1,null), (2,2), (null,3).
            return left
                .SelectMany(
                    item =>
                    {
                        var rightResult = rightLookup[leftKeySelector(item)];

                        if (!rightResult.Any())
                            return new[] { (TRight)null };

                        return rightResult;
                    },
                    resultSelector)
                    .Concat(rightOnly);
        }

        public static IEnumerable<TResult> LeftOuterJoin<TSource, TInner, TKey, TResult>(
            this IEnumerable<TSource> source,
            IEnumerable<TInner> inner,
            Func<TSource, TKey> pk,
            Func<TInner, TKey> fk,
            Func<TSource, TInner, TResult> result)
        {
            // A group join followed by DefaultIfEmpty passes default(TInner) to the result
            // selector for source items with no match. Right items with no match are dropped.
            return
                from s in source
                join i in inner on pk(s) equals fk(i) into joinData
                from left in joinData.DefaultIfEmpty()
                select result(s, left);
        }
    }
}
