/*
 * Turns a table payment reference into the data a client needs to take payment for an open ticket.
 * The request is rejected with a localized InvalidOperationException in four cases: table payment
 * is disabled for the workplace, no open ticket matches the reference, the given POS does not
 * exist, or that POS has no business day open. On success, the ticket's pending amount, the POS
 * and the serving user are packed into a TablePaymentReferenceDTO.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.CardProcessor
{
    using System;
    using System.Linq;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.CardProcessor;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common.Extensions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;

    public class GetClearOneTablePaymentReferenceHandler : AbstractMessageHandler<GetClearOneTablePaymentReferenceRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;

        public GetClearOneTablePaymentReferenceHandler(
            IWorkplaceRepository workplaceRepository,
            ITicketRepository ticketRepository,
            IPosRepository posRepository)
        {
            this.workplaceRepository = workplaceRepository;
            this.ticketRepository = ticketRepository;
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(GetClearOneTablePaymentReferenceRequest message)
        {
            if (!this.workplaceRepository.Get().EnableTablePayment)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_TABLE_PAYMENT_MODULE_DISABLED));
            }

            // Each opened ticket's id is converted with AsTablePaymentReference and compared with
            // the requested reference; SingleOrDefault throws if two open tickets produce the same
            // reference.
            var openTicket = this.ticketRepository.FindOpened().SingleOrDefault(x => x.Id.AsTablePaymentReference() == message.TablePaymentReference);
            if (openTicket == null)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_TICKET_NOT_FOUND));
            }

            // The matching ticket is reloaded by id through the read-only accessor before its
            // fields are read.
            var ticket = this.ticketRepository.GetForReadOnly(openTicket.Id);
            var pos = this.posRepository.FindById(message.PosId);
            if (pos == null)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_INVALID_TABLE_PAYMENT_POS));
            }

            if (!pos.IsDayOpened)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_POS_CLOSED));
            }

            // When the current user equals User.Null, the ticket's opener is reported instead.
            var user = (ticket.CurrentUser != CALVILIO.POS.Domain.Restaurant.User.Null) ? ticket.CurrentUser : ticket.OpenerUser;

            var reference = new TablePaymentReferenceDTO
            {
                PendingAmount = ticket.PendingAmount,
                PosId = pos.Id,
                PosName = pos.Name,
                UserId = user.Id,
                UserName = user.Name,
                TicketId = ticket.Id,
                UseCashControl = pos.CashControl.Enabled
            };

            return new GetClearOneTablePaymentReferenceResponse { Reference = reference };
        }
    }
}
