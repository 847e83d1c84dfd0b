/*
 * Returns a summary DTO for every ticket FindOpened reports as opened, read inside a transaction
 * that this handler opens and rolls back itself.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetOpenedTicketsHandler : AbstractMessageHandler<GetOpenedTicketsRequest>
	{
		private readonly ITicketRepository repository;
		private readonly IMapper<OpenTicket, TicketSummaryDTO> mapper;

		public GetOpenedTicketsHandler(ITicketRepository repository, IMapper<OpenTicket, TicketSummaryDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		public override Bus.Common.Messages.AbstractMessage Handle(GetOpenedTicketsRequest message)
		{
			// The handler manages its own transaction rather than the auto-commit base, and rolls
			// it back after reading, so nothing touched while mapping is committed.
			using (var unitOfWork = UnitOfWork.Current.BeginTransaction())
			{
				var openTickets = repository.FindOpened().Select(t => mapper.Map(t));
				var response = new GetOpenedTicketsResponse();
				// ToArray must run before Rollback: the Select above is deferred, so the tickets
				// are actually fetched and mapped here, while the transaction is still open.
				response.Tickets = openTickets.ToArray();
				unitOfWork.Rollback();
				return response;
			}
		}
	}
}
