/*
 * Prepares a single line of a ticket again for the POS and user named in the request's sender. It
 * loads the POS, the sending user and the ticket for modification, then applies the lite-license
 * checks and rejects an empty ticket. Next it registers reactions to printer-failure and
 * prepared-line events, and only then calls Ticket.Prepare with that one line.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Licensing;
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public class PrepareTicketLineHandler : AutoCommitMessageHandler<PrepareTicketLineRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IPosRepository posRepository;
		private readonly IUserRepository userRepository;
		private readonly IAuditEventDAO auditory;
        private readonly LicenseContainer licenseContainer;

		public PrepareTicketLineHandler(ITicketRepository ticketRepository, IPosRepository posRepository, IUserRepository userRepository, IAuditEventDAO auditory, LicenseContainer licenseContainer)
		{
			this.ticketRepository = ticketRepository;
			this.auditory = auditory;
            this.licenseContainer = licenseContainer;
			this.userRepository = userRepository;
			this.posRepository = posRepository;
		}

		protected override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Process(PrepareTicketLineRequest message)
		{
		    var pos = posRepository.FindById(message.Sender.PosId.Value);
		    var sender = userRepository.FindById(message.Sender.UserId.Value);

			var ticket = ticketRepository.GetForModification(message.TicketId, message.Sender.PosId);
		    PrepareTicketHandler.EnsureLiteRestrictions(licenseContainer, pos);

			// An empty ticket stops here with a localized domain error, before any event reaction
			// has been registered.
			if (ticket.IsEmpty)
				throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_IS_EMPTY));

			var line = ticket.GetLineById(message.LineId);

			// Registered before Ticket.Prepare, so a printer failure during preparation becomes a
			// PrintError reply and the prepared lines are audited for the sender.
			On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => e.Message = x.ErrorMessage));
			On<TicketLinesPreparedEvent>(x => PrepareTicketHandler.AuditTicketsPrepared(auditory, x, message.Sender));

			Ticket.Prepare(pos, sender, ticket, line.AsArray());

			return new PrepareTicketLineAgainResponse();
		}
	}
}
