using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	/// <summary>
	/// Holds a ticket repository and mapper and converts a state to its transfer form; it defines
	/// no Process of its own.
	/// </summary>
	public class GetOrderedItemsStateHandler : AutoCommitMessageHandler<GetOrderedItemsStateRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IMapper<OrderedItemsState, OrderedItemsStateDTO> mapper;

		public GetOrderedItemsStateHandler(ITicketRepository ticketRepository, IMapper<OrderedItemsState, OrderedItemsStateDTO> mapper)
		{
			this.ticketRepository = ticketRepository;
			this.mapper = mapper;
		}

		private OrderedItemsStateDTO ToDTO(OrderedItemsState state)
		{
			return mapper.Map(state);
		}
	}
}
