/*
 * Reports the state of the preparation orders for a set of tickets, combined across all of them.
 * Each id is loaded through GetForReadOnly, the static Ticket.GetOrderedItemsState combines the
 * loaded tickets, and ToDTO maps each resulting state.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetOrderedItemsStateHandler : AutoCommitMessageHandler<GetOrderedItemsStateRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IMapper<OrderedItemsState, OrderedItemsStateDTO> mapper;

		public GetOrderedItemsStateHandler(ITicketRepository ticketRepository, IMapper<OrderedItemsState, OrderedItemsStateDTO> mapper)
		{
			this.ticketRepository = ticketRepository;
			this.mapper = mapper;
		}

		/// <summary>
		/// One state per preparation order across all the tickets: requested only when every
		/// ticket has requested it.
		/// </summary>
		protected override AbstractMessage Process(GetOrderedItemsStateRequest request)
		{
			// ToArray loads every ticket before they are combined. An empty TicketIds list gives
			// an empty ticket array, and a repeated id loads that ticket twice.
			var tickets = request.TicketIds.Select(id => ticketRepository.GetForReadOnly(id)).ToArray();
			return new GetOrderedItemsStateResponse
			{
				OrdersState = Ticket.GetOrderedItemsState(tickets).Select(ToDTO).ToArray()
			};
		}

		/// <summary>
		/// Used as a method group in Select and only delegates to the injected mapper.
		/// </summary>
		private OrderedItemsStateDTO ToDTO(OrderedItemsState state)
		{
			return mapper.Map(state);
		}
	}
}
