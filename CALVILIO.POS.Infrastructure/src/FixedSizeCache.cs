/*
 * A map shared under a lock and capped at maxSize entries, which evicts in insertion order. The
 * queue holds each key once, in the order it was first added, and every read and write locks on
 * the dictionary so that the queue and the dictionary stay in step.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Infrastructure
{
    /// <summary>
    /// A dictionary that holds at most a given number of entries: adding one more drops the
    /// entry added first.
    /// </summary>
    public class FixedSizeCache<TKey, TValue>
    {
        private readonly int maxSize;
        private readonly Dictionary<TKey, TValue> entries = new Dictionary<TKey, TValue>();
        private readonly Queue<TKey> insertionOrder = new Queue<TKey>();

        public FixedSizeCache(int maxSize)
        {
            this.maxSize = maxSize;
        }

        public bool ContainsKey(TKey key)
        {
            lock (entries)
                return entries.ContainsKey(key);
        }

        public TValue this[TKey key]
        {
            get
            {
                // Reading a missing key throws KeyNotFoundException, and reading never changes the
                // eviction order.
                lock (entries)
                    return entries[key];
            }
            set
            {
                lock (entries)
                {
                    // Overwriting an existing key keeps its place in the queue, so eviction is
                    // first-in first-out, not least recently used.
                    if (!entries.ContainsKey(key))
                    {
                        // When the cache is full, the oldest key is dequeued and removed before
                        // the new one is added; e.g. with maxSize 2, setting A, B and then C drops
                        // A. maxSize must be at least 1, because with 0 Dequeue on the empty queue
                        // throws InvalidOperationException.
                        if (entries.Count >= maxSize)
                            entries.Remove(insertionOrder.Dequeue());
                        insertionOrder.Enqueue(key);
                    }
                    entries[key] = value;
                }
            }
        }
    }
}
