/*
 * Queues MessageNotification records in the database and hands them out oldest first, in batches
 * of at most BATCH_SIZE. A consumer fetches a batch with GetNextMessageBatch and then removes it
 * with Delete. DiscardObseleteMessages purges anything created more than 30 days before now.
 */
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHMessageNotificationDAO :
        IMessageNotificationDAO
	{
        private const int BATCH_SIZE = 50;

        public void Add(MessageNotification notification)
        {
            UnitOfWork.CurrentSession.Save(notification);
        }

        public void DiscardObseleteMessages()
        {
            // The cutoff is the current time, truncated to seconds, minus 30 days.
            UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from MessageNotification where CreationDate < :date")
                .SetParameter("date", SystemTime.NowTruncToSeconds().AddDays(-30))
                .ExecuteUpdate();
        }

        public MessageNotificationBatch GetNextMessageBatch()
        {
            // Fewer stored messages give a shorter batch, and none give an empty array.
            var next = UnitOfWork.CurrentSession.Query<MessageNotification>()
                .OrderBy(x => x.CreationDate).Take(BATCH_SIZE).ToArray();

            return new MessageNotificationBatch { Messages = next };
        }

        public void Delete(MessageNotificationBatch batch)
        {
            // This bulk SQL delete bypasses the session's tracking of the loaded entities.
            UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from MessageNotification where Id in (:list)")
                .SetParameterList("list", batch.Messages.Select(x => x.Id).ToArray())
                .ExecuteUpdate();

            // The batch's entities are evicted so the session stops tracking rows that were just
            // deleted.
            batch.Messages.ToList().ForEach(msg => UnitOfWork.CurrentSession.Evict(msg));
        }
	}
}
