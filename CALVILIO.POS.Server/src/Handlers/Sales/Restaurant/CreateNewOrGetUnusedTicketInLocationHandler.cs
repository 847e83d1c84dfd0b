/*
 * Gives the caller a ticket at a sale location that nobody is currently using. An opened ticket in
 * that location whose IsInUse is false is reused; if there is none, a new ticket is created and
 * charged with the workplace service charge. In both cases the requesting user claims the ticket
 * before it is mapped to a DTO. The sender's UserId is always read, but PosId is read only when a
 * new ticket has to be created.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class CreateNewOrGetUnusedTicketInLocationHandler : AutoCommitMessageHandler<CreateNewOrGetUnusedTicketInLocationRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IPosRepository posRepository;
		private readonly IUserRepository userRepository;
		private readonly IMapper<Ticket, TicketDTO> mapper;

		public CreateNewOrGetUnusedTicketInLocationHandler(ITicketRepository ticketRepository,
			IMapper<Ticket, TicketDTO> mapper, IPosRepository posRepository, IUserRepository userRepository)
		{
			this.ticketRepository = ticketRepository;
			this.mapper = mapper;
			this.posRepository = posRepository;
			this.userRepository = userRepository;
		}

		protected override AbstractMessage Process(CreateNewOrGetUnusedTicketInLocationRequest request)
		{
			// UserId is read with .Value, so a request without a user id fails here, before any
			// ticket lookup.
			User user = userRepository.FindById(request.Sender.UserId.Value);

			// The ?? calls CreateNewTicket only when no opened ticket in the location has IsInUse
			// false, including when the query returns none.
			Ticket ticket = ticketRepository.FindOpenedInLocation(request.Location.SaleCenterId, request.Location.SaleLocationName, true)
				.FirstOrDefault(x => !x.IsInUse) ?? CreateNewTicket(request, user);

			// Claiming happens after the ticket is chosen, so both reused and newly created
			// tickets are claimed by this user.
			ticket.ClaimedBy(user);

			return new CreateNewOrGetUnusedTicketInLocationResponse
			{
				Ticket = mapper.Map(ticket)
			};
		}

		private Ticket CreateNewTicket(CreateNewOrGetUnusedTicketInLocationRequest request, User user)
		{
			var location = new TicketLocation(request.Location.SaleCenterId,
				request.Location.SaleCenterName, request.Location.SaleLocationName, request.Location.AskForTableCompanions,
				request.Location.AskForFriendlyName,
				request.Location.StartTakeOutOrderOnOpenTicket);

			PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
			Ticket newTicket = ticketRepository.CreateNewTicket(location, user, pos);
			// Only new tickets get the service charge, built from the sender POS's workplace
			// settings; a reused ticket keeps the charge it already has.
			newTicket.ApplyServiceCharge(AppliedServiceCharge.Create(pos.Workplace.ServiceChargeSettings));

			return newTicket;
		}
	}
}
