/*
 * Checks the round trip of discarded-ticket notifications. The hub queues notifications per
 * workplace, and Extract gives those newer than a processed mark. Once the processor discards a
 * batch, its mark moves to the highest id in that batch, so those notifications are not extracted
 * again.
 */
using System;
using System.Linq;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// The hub's queue of discarded tickets (HubDiscardTicketNotifications) and the workplace's mark of
    /// the last one processed (DiscardTicketNotificationProcessor), on a fresh schema.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class DiscardTicketNotificationTests
    {
        [Fact]
        public void Notifications_go_down_once_and_the_processed_mark_moves_to_the_highest_id()
        {
            var hub = new HubDiscardTicketNotifications();
            var processor = new DiscardTicketNotificationProcessor();
            // Two notifications are queued for workplace 7 and one for workplace 8, all in one
            // unit of work.
            Persist.InUnitOfWork(() => { hub.Add(7, Guid.NewGuid()); hub.Add(7, Guid.NewGuid()); hub.Add(8, Guid.NewGuid()); return 0; });

            // Extract returns only workplace 7's notifications: two of the three.
            var notifications = Persist.InUnitOfWork(() => hub.Extract(7, processor.GetLastDownloadedNotificationId()).ToList());
            Assert.Equal(2, notifications.Count);
            Persist.InUnitOfWork(() => { processor.Discard(notifications); return 0; });

            var last = Persist.InUnitOfWork(() => processor.GetLastDownloadedNotificationId());
            Assert.Equal(notifications.Max(x => x.Id), last);
            // With the mark at the highest id of workplace 7's batch, nothing new remains for 7.
            Assert.Empty(Persist.InUnitOfWork(() => hub.Extract(7, last).ToList()));
            // Workplace 8's notification was added after the two for 7, and the same mark still
            // leaves it to extract.
            Assert.Single(Persist.InUnitOfWork(() => hub.Extract(8, last).ToList()));
        }
    }
}
