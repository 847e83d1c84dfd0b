/*
 * Releases a scale ticket in two steps. It first marks the read sale items for the given scale and
 * ticket number as unread again, then loads the ticket for modification for the sender's POS and
 * deletes it.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class ReleaseScaleTicketHandler : AutoCommitMessageHandler<ReleaseScaleTicketRequest>
    {
        private readonly IScaleSaleItemRepository scaleSaleItemRepository;
        private readonly ITicketRepository ticketRepository;

        public ReleaseScaleTicketHandler(IScaleSaleItemRepository scaleSaleItemRepository, ITicketRepository ticketRepository)
        {
            this.scaleSaleItemRepository = scaleSaleItemRepository;
            this.ticketRepository = ticketRepository;
        }

        protected override AbstractMessage Process(ReleaseScaleTicketRequest request)
        {
            // Only items already read are reset; unread items are left as they are. If the scale
            // ticket has no items, nothing changes here and the ticket is still deleted.
            scaleSaleItemRepository.GetByScaleAndTicket(request.Scale, request.ScaleTicketNumber).Where(sc=>sc.HasBeenRead).Each(sc=>sc.MarkAsUnread());

            // The ticket is fetched through GetForModification with the sender's POS id before it
            // is deleted.
            var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            ticketRepository.Delete(ticket);

            return new ReleaseScaleTicketResponse();
        }
    }
}
