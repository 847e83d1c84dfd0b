/*
 * Prints a preparation summary for a set of tickets on behalf of the sending POS and user. Each
 * requested id is loaded read-only and paired with its lines whose status is New. The factory
 * turns these into a kitchen command, which is executed against the printing service. Nothing is
 * printed when no ticket ids are given.
 */
using System.Linq;

using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;

using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class PrintPreparationSummaryHandler : AutoCommitMessageHandler<PrintPreparationSummaryRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IPosRepository posRepository;
		private readonly IUserRepository userRepository;

		private readonly IKitchenCommandFactory commandFactory;
		private readonly IKitchenPrintingService printingService;

		public PrintPreparationSummaryHandler(ITicketRepository ticketRepository, IKitchenCommandFactory commandFactory, IPosRepository posRepository, IUserRepository userRepository, IKitchenPrintingService printingService)
		{
			this.ticketRepository = ticketRepository;

			this.commandFactory = commandFactory;

			this.posRepository = posRepository;
			this.userRepository = userRepository;

			this.printingService = printingService;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(PrintPreparationSummaryRequest request)
		{
		    var pos = posRepository.FindById(request.Sender.PosId.Value);
		    var sender = userRepository.FindById(request.Sender.UserId.Value);

			// This query is deferred, so every enumeration, including Any below, loads the tickets
			// again. A ticket with no New lines still yields a PreparedTicket with an empty line
			// list: ids [a, b] where only a has New lines give two entries.
			var preparedTickets = from id in request.TicketIds
							   	  select ticketRepository.GetForReadOnly(id) into ticket
							   	  select new PreparedTicket(ticket, (from line in ticket.Lines
																	where line.Status == POS.Common.Ordering.TicketLineStatus.New
																	select line).Select(PreparedLine.All));

			if (!preparedTickets.Any())
				return new PrintPreparationSummaryResponse();

			commandFactory.CreatePreparationSummary(preparedTickets, pos, sender).Execute(printingService);

			return new PrintPreparationSummaryResponse();
		}
	}
}
