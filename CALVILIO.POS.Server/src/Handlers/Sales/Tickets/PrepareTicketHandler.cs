/*
 * Sends tickets to preparation for the sender's point of sale and user, in a manual mode and an
 * automatic mode. In automatic mode, a ticket that cannot be found ends the request quietly.
 * Tickets tied to a scheduled sales order, a cancellation or a take-out draft are also left out
 * before preparing. In manual mode, missing or entirely empty tickets raise errors. A Lite license
 * check on kitchen printers runs before any preparation, printer failures become a PrintError
 * reply, and the static audit routine here also serves the two prepare-again handlers.
 */
using System.Linq;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class PrepareTicketHandler : AutoCommitMessageHandler<PrepareTicketRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly LicenseContainer licenseContainer;
        private readonly ICancellationRepository cancellationRepository;
        private readonly ISalesOrderDraftRepository salesOrderDraftRepository;

        public PrepareTicketHandler(ITicketRepository ticketRepository, IPosRepository posRepository, IUserRepository userRepository, IAuditEventDAO auditory, LicenseContainer licenseContainer, ISalesOrderRepository salesOrderRepository, ICancellationRepository cancellationRepository, ISalesOrderDraftRepository salesOrderDraftRepository)
        {
            this.ticketRepository = ticketRepository;
            this.auditory = auditory;
            this.licenseContainer = licenseContainer;
            this.salesOrderRepository = salesOrderRepository;
            this.cancellationRepository = cancellationRepository;
            this.salesOrderDraftRepository = salesOrderDraftRepository;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(PrepareTicketRequest message)
        {
            Ticket[] tickets;
            try
            {
                tickets = message.TicketIds.Select(id => ticketRepository.GetForModification(id, message.Sender.PosId)).ToArray();
            }
            catch (TicketNotFoundException e)
            {
                // An automatic prepare of a ticket that cannot be found returns an empty response
                // instead of failing; a manual request rethrows the exception.
                if (message.IsAutoPrepare)
                {
                    return new PrepareTicketResponse();
                }
                throw;
            }

            var pos = posRepository.FindById(message.Sender.PosId.Value);
            EnsureLiteRestrictions(licenseContainer, pos);
            var user = userRepository.FindById(message.Sender.UserId.Value);

            if (message.IsAutoPrepare)
            {
                // Each filter queries a repository per ticket. A ticket is kept only if it has no
                // scheduled sales order, no cancellation and no take-out draft.
                tickets = tickets.Where(t => !TicketHasScheduledPreparation(t))
                                 .Where(t => !TicketIsCancelled(t))
                                 .Where(t => !TicketHasTakeOutOrder(t))
                                 .ToArray();
           }

            // Only manual requests fail on empty tickets. Since All is true for an empty array, a
            // manual request with no ids also fails here, while an automatic request continues.
            if (tickets.All(x => x.IsEmpty) && !message.IsAutoPrepare)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_TICKET_IS_EMPTY));
            }

            On<PrinterFailedEvent>(x => FailWith<Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
            On<TicketLinesPreparedEvent>(x => AuditTicketsPrepared(auditory, x, message.Sender));

            // Filtering can leave no tickets; in that case Prepare is skipped and an empty
            // response is still returned.
            if (tickets.Any())
            {
                Ticket.Prepare(pos, user, tickets);
            }

            return new PrepareTicketResponse();
        }

        private bool TicketHasTakeOutOrder(Ticket ticket)
        {
            SalesOrderDraft draft = salesOrderDraftRepository.FindByTicketId(ticket.Id);
            return draft != null && draft.Type.IsTakeOut();
        }


        private bool TicketIsCancelled(Ticket ticket)
        {
            return cancellationRepository.FindByTicketId(ticket.Id) != null;
        }

        private bool TicketHasScheduledPreparation(Ticket ticket)
        {
            SalesOrder salesOrder = salesOrderRepository.GetByTicketId(ticket.Id);
            return salesOrder != null && salesOrder.ScheduledPreparation;
        }

        /// <summary>
        /// Throws a license error of type AbortOperation when the license is Lite and the point of
        /// sale has more than one kitchen printer. For example, two printers fail, while one or
        /// none pass.
        /// </summary>
        public static void EnsureLiteRestrictions(LicenseContainer licenseContainer, PosBase pos)
        {
            if (licenseContainer.LicenseType == LicenseType.Lite && pos.KitchenPrinters.Count() > 1)
            {
                throw new LicenseException(Localize.Text(Res.Msg.MSG_INVALID_KITCHEN_PRINTERS_IN_LITE), LicenseErrorType.AbortOperation);
            }
        }

        /// <summary>
        /// Writes one audit entry per prepared ticket that actually has prepared lines.
        /// IsRepeatedOrder selects both the event type and the message, choosing between the
        /// prepare and prepare-again variants. The entry's details are built from the prepared
        /// ticket.
        /// </summary>
        public static void AuditTicketsPrepared(IAuditEventDAO auditory, TicketLinesPreparedEvent @event, SenderDTO sender)
        {
            foreach (var preparedTicket in @event.PreparedTickets.Where(preparedTicket => preparedTicket.PreparedLines.Any()))
            {
                auditory.Register(Audit.Event(@event.IsRepeatedOrder ? AuditEventType.Preparation_Prepare_Again : AuditEventType.Preparation_Prepare, sender, preparedTicket.Ticket.GlobalId)
                    .Text(@event.IsRepeatedOrder ? Res.Msg.MSG_TICKET_PREPARED_AGAIN : Res.Msg.MSG_TICKET_PREPARED, Audit.String(preparedTicket.Ticket))
                    .Details(Audit.Details(preparedTicket)));
            }
        }
    }
}
