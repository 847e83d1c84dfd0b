/*
 * Keeps ESC/POS print output in memory by Guid so it can be fetched after the id is handed out,
 * limited to the newest MAX_DOCUMENTS entries by date. Every read or replacement of the dictionary
 * happens inside one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class WebPrintResultStore : IWebPrintResultStore
    {
        public const int MAX_DOCUMENTS = 50;

        public WebPrintResultStore()
        {
            results = new Dictionary<Guid, StoredPrintResult>(MAX_DOCUMENTS);
        }

        public void Store(Guid id, byte[] data)
        {
            lock (resultsLock) {
                // Purging runs before the insert, so the store can hold MAX_DOCUMENTS + 1 entries
                // until the next purge. Storing under an existing id replaces that entry.
                PurgeOldResults();
                results[id] = new StoredPrintResult(id, data, SystemTime.Now());
            }
        }

        public Maybe<StoredPrintResult> Retrieve(Guid id)
        {
            PurgeOldResults();
            
            lock (resultsLock) {
                return results.ContainsKey(id) ?
                    results[id] :
                    Maybe<StoredPrintResult>.Empty;
            }
        }

        public void PurgeOldResults()
        {
            lock (resultsLock) {
                // Rebuilds the dictionary from the 50 most recent entries and swaps the reference,
                // discarding the older ones.
                results = results.OrderByDescending(r => r.Value.Date)
                    .Take(MAX_DOCUMENTS)
                    .ToDictionary(p => p.Key, p => p.Value);
            }
        }

        private IDictionary<Guid, StoredPrintResult> results;

        private readonly object resultsLock = new object();
    }
}
