/*
 * Memoises values per key in a dictionary: Get returns the stored value or calls create once for a
 * missing key and stores the result.
 */
using System;
using System.Collections.Generic;

namespace CALVILIO.Common.System.Impl
{
    public class Cache<TKey, TValue> : ICache<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> cache = new Dictionary<TKey, TValue>();

        public TValue Get(TKey key, Func<TKey, TValue> create)
        {
            TValue value;
            if (cache.TryGetValue(key, out value))
            {
                return value;
            }

            // If create throws, nothing is stored and the next Get calls create again.
            value = create(key);
            // Stores even null or default results, so they are not recomputed.
            cache[key] = value;
            return value;
        }

        public void Remove(TKey key)
        {
            cache.Remove(key);
        }
    }
}
