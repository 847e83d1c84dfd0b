/*
 * Handles a request to replace the set of offers applied to a ticket. Each offer id in the request
 * is loaded from the offer repository, and the whole array is handed to the ticket at once. The
 * audit event stores the requested offers as details rather than in its text.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Domain.Offers;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

    public class SetTicketOffersHandler : AutoCommitMessageHandler<SetTicketOffersRequest>
    {
        private readonly ITicketRepository ticketRepository;

        private readonly IOfferRepository offerRepository;

        private readonly IAuditEventDAO auditory;

        public SetTicketOffersHandler(
            ITicketRepository ticketRepository,
            IAuditEventDAO auditory,
            IOfferRepository offerRepository)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
            this.offerRepository = offerRepository;
        }

        protected override AbstractMessage Process(SetTicketOffersRequest request)
        {
            var ticket = this.ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);

            // There is one repository lookup per requested offer, in request order; an empty
            // request yields an empty array, which is still passed on.
            var offers = request.Offers.Select(x => this.offerRepository.FindById(x.Id)).ToArray();
            // The ticket receives the complete list in one call, so any recalculation it does
            // happens once, not once per offer.
            ticket.SetOffers(offers);

            this.auditory.Register(
                Audit.Event(AuditEventType.Ticket_SetOffers, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_SET_OFFERS)
                    .Details(Audit.Details(request.Offers)));

            return new SetTicketOffersResponse();
        }
    }
}
