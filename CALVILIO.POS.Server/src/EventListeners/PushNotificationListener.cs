/*
 * Sends a push notification to the users who own ticket lines when those lines become ready to
 * serve. The title is the ticket location and the text is a localised message.
 */
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Localization;
using System.Linq;
using CALVILIO.POS.Infrastructure.Messaging;

namespace CALVILIO.POS.Server.EventListeners
{
    public class PushNotificationListener :
        IDomainEventListener<TicketLinesCookingFinishedEvent>,
        IDomainEventListener<TicketLinesServedEvent>
    {
        private readonly IPushNotificationService pushNotificationService;

        public PushNotificationListener(IPushNotificationService pushNotificationService)
        {
            this.pushNotificationService = pushNotificationService;
        }

        public void Notify(TicketLinesCookingFinishedEvent args)
        {
            PushNotification(args.Ticket.Location, args.Lines.ToArray());
        }

        public void Notify(TicketLinesServedEvent args)
        {
            // Lines that have a cooking-finished time are dropped, so only lines served without
            // one push from here.
            PushNotification(args.Ticket.Location, args.Lines.Where(x => !x.PreparationStatus.CookingFinishedAt.HasValue).ToArray());
        }

        private void PushNotification(TicketLocation location, TicketLine[] lines)
        {
            // There is one user id per line, repeats kept. With no lines the list is empty and
            // nothing is pushed.
            var userIds = lines.Select(p => p.UserId).ToArray();

            if (userIds.Any())
            {
                var title = location.FullDescription;
                var message = Localize.Text(Msg.MSG_PENDING_PREPARATIONS_TO_SERVE);

                this.pushNotificationService.Push(userIds, new PushNotification(title, message, "preparation_ready"));
            }
        }
    }
}
