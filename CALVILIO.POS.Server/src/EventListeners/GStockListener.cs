/*
 * Queues a workplace's business day for upload when a system day is closed, or when a hub
 * close-out changes and is no longer open. It then wakes the upload manager. Only workplaces with
 * EnableGStock set are queued. Both events share AddToUploadQueue, so the workplace check lives in
 * one place.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.EventListeners
{
    public class GStockListener: IDomainEventListener<SystemDayClosedEvent>, IDomainEventListener<HubSystemCloseOutChangedEvent>
    {
        private readonly IGStockUploadQueue queue;
        private readonly IGStockUploadManager manager;

        public GStockListener(IGStockUploadQueue queue, IGStockUploadManager manager)
        {
            this.queue = queue;
            this.manager = manager;
        }

        public void Notify(SystemDayClosedEvent args)
        {
            AddToUploadQueue(args.CloseOut);
        }

        public void Notify(HubSystemCloseOutChangedEvent args)
        {
            // A hub close-out change can also leave the day open, and only a closed one is queued.
            if(!args.CloseOut.IsOpened)
                AddToUploadQueue(args.CloseOut);
        }

        private void AddToUploadQueue(SystemCloseOut closeOut)
        {
            if (closeOut.Workplace.EnableGStock)
            {
                // The entry holds just the workplace id and business day, not the close-out
                // object, and Awake runs after Enqueue so the manager can see the new entry.
                queue.Enqueue(closeOut.Workplace.Id, closeOut.BusinessDay);
                manager.Awake();
            }
        }
    }
}
