/*
 * Declares storage for training sessions: find by id, add, list those between two close dates for
 * given POS group ids, and delete many by id.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ITrainingSessionRepository
    {
        TrainingSession FindById(Int32 id);
        void Add(TrainingSession session);
        IEnumerable<TrainingSession> GetBetweenCloseDates(DateTime fromDate, DateTime toDate, Int32[] posGroupIds);
        /// <summary>
        /// Deletes by a collection of Int32 ids, not by entities.
        /// </summary>
        void DeleteAll(IEnumerable<Int32> ids);
    }
}
