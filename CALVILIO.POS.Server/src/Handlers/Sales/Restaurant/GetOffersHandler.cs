/*
 * Returns the offers that can be applied to a ticket today, mapped to list DTOs. The ticket is
 * loaded only to find the POS that opened it. That POS is passed to FindApplicableBetween together
 * with today as both range ends and the selected-customer-or-tickets application mode.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Common.System;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetOffersHandler : AutoCommitMessageHandler<GetOffersRequest>
	{
		private readonly IOfferRepository offerRepository;
		private readonly IMapper<Offer, OfferInListDTO> mapper;
		private readonly ITicketRepository ticketRepository;

		public GetOffersHandler(IOfferRepository offerRepository, IMapper<Offer, OfferInListDTO> mapper, ITicketRepository ticketRepository)
		{
			this.offerRepository = offerRepository;
			this.mapper = mapper;
			this.ticketRepository = ticketRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetOffersRequest request)
		{
			var ticket = ticketRepository.GetForReadOnly(request.TicketId);
			// SystemTime.Today() supplies both the start and the end, so the range covers a single
			// day and only offers applicable on that day are returned.
			return new GetOffersResponse() { Offers = offerRepository.FindApplicableBetween(ticket.OpenerPos, SystemTime.Today(), SystemTime.Today(), OfferApplicationMode.SelectedCustomerOrTickets).Select(x => mapper.Map(x)).ToArray() };
		}
	}
}
