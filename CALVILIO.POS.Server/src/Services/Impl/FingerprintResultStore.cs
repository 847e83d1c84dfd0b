/*
 * Keeps in memory which user each fingerprint operation id resolved to, holding only the newest
 * results. Store and Retrieve first trim the store to the MAX_RESULTS most recent entries by date,
 * then work under the shared lock; Remove deletes one entry without trimming.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    #region Namespaces

    using CALVILIO.Common.System;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;

    #endregion

    public class FingerprintResultStore : IFingerprintResultStore
    {
        #region Public constants

        /// <summary>
        /// Store trims before adding, so right after a Store the dictionary can hold MAX_RESULTS +
        /// 1 entries, here 51, until the next trim.
        /// </summary>
        public const int MAX_RESULTS = 50;

        #endregion

        #region Private fields

        private IDictionary<Guid, FingerprintResult> results;

        private readonly object syncRoot = new object();

        #endregion

        #region Constructor

        public FingerprintResultStore()
        {
            this.results = new Dictionary<Guid, FingerprintResult>(MAX_RESULTS);
        }

        #endregion

        #region Public methods

        public void Store(Guid id, int userId)
        {
            PurgeOldResults();
            lock (syncRoot)
            {
                // Indexer assignment, so storing an id that is already present replaces its result
                // and refreshes its date.
                results[id] = new FingerprintResult(id, userId, SystemTime.Now());
            }
        }

        public Maybe<FingerprintResult> Retrieve(Guid id)
        {
            PurgeOldResults();

            lock (syncRoot)
            {
                if (!results.ContainsKey(id))
                {
                    return Maybe<FingerprintResult>.Empty;
                }
                // Returned as a filled Maybe through its implicit conversion.
                return results[id];
            }
        }

        public void Remove(Guid registrationId)
        {
            lock (syncRoot)
            {
                if (results.ContainsKey(registrationId))
                {
                    results.Remove(registrationId);
                }
            }
        }

        public void PurgeOldResults()
        {
            // The purge replaces the dictionary with a new one, so the lock is taken on a
            // separate object that stays the same.
            lock (syncRoot)
            {
                // Sorting by date, newest first, and taking MAX_RESULTS keeps the newest entries;
                // with fewer entries all of them are kept.
                results =
                    results.OrderByDescending(r => r.Value.Date)
                        .Take(MAX_RESULTS)
                        .ToDictionary(p => p.Key, p => p.Value);
            }
                
        }

        #endregion
    }

}
