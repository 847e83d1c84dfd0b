/*
 * Loads the ticket, the line and the predefined discount by id, applies the discount through the
 * ticket and writes one audit entry, naming the approving user when the request carries one. The
 * audit text shows the discount value as a currency amount or as a percentage, depending on the
 * discount's mode.
 */
using System;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    /// <summary>
    /// Applies a predefined discount to a ticket line, optionally with the user who authorised it.
    /// </summary>
    public class SetTicketLineNamedDiscountHandler : AutoCommitMessageHandler<SetTicketLineNamedDiscountRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;
        private readonly INamedDiscountRepository discountRepository;
        private readonly IUserRepository userRepository;

        public SetTicketLineNamedDiscountHandler(ITicketRepository repository, IAuditEventDAO auditory,
            INamedDiscountRepository discountRepository, IUserRepository userRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.discountRepository = discountRepository;
            this.userRepository = userRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketLineNamedDiscountRequest request)
        {
            var ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);
            var line = ticket.GetLineById(request.TicketLineId);
            var discount = discountRepository.FindById(request.DiscountId);
            // The authorizer is loaded only for the audit text; the domain call receives just the
            // id.
            var authorizer = request.AuthorizerId.HasValue ? userRepository.FindById(request.AuthorizerId.Value) : null;

            // The sender's user id is read with Value, so a request without one throws here before
            // the ticket is changed or anything is audited.
            ticket.SetNamedDiscount(line, discount, request.Sender.UserId.Value, request.AuthorizerId);

            // With an authorizer the entry names who approved the discount; both branches use the
            // same event type.
            if (authorizer != null)
            {
                // A mode other than Cash is shown as a percentage: a RateOrCash of 0.125 is
                // multiplied by 100 and formatted with two decimals as "12.50 %".
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetTicketLineNamedDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_AUTHORIZED_DISCOUNT_ESTABLISHED,
                        Audit.String(ticket),
                        discount.Name,
                        discount.Mode == DiscountMode.Cash ? discount.RateOrCash.ToCurrencyAndSymbolString() : string.Format("{0:F2} %", discount.RateOrCash * 100M),
                        Audit.String(line, false),
                        authorizer.Name));
            }
            else
            {
                // This branch tests for Rate instead of Cash, so a mode other than Rate is shown
                // as currency; the two branches only format alike when the mode is Cash or Rate.
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetTicketLineNamedDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_DISCOUNT_ESTABLISHED,
                        Audit.String(ticket),
                        discount.Name,
                        discount.Mode == DiscountMode.Rate ? string.Format("{0:F2} %", discount.RateOrCash * 100M) : discount.RateOrCash.ToCurrencyAndSymbolString(),
                        Audit.String(line, false)));
            }

            // The response carries no data, so the caller must reload the ticket to see the
            // applied discount.
            return new SetTicketLineNamedDiscountResponse();
        }
    }
}
