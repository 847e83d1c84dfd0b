/*
 * Finishes a partial closing of a ticket by updating the lines, diners and minimum amount that
 * stay pending on the original ticket. Handle opens its own transaction and loads the original
 * ticket for modification and the closing ticket read-only. It updates the original through
 * UpdatePendingTicket using the sale center's price list, records an audit event listing the
 * closing ticket's lines, and commits. UpdatePendingTicket is public and static, so it can be
 * called without a handler instance.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Common.Ordering;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.Stack.Persistence;
    using System.Linq;


    public class EndPartialTicketClosingHandler : AbstractMessageHandler<EndPartialTicketClosingRequest> {

        private readonly ITicketRepository ticketRepository;

        private readonly ISplitTicketService splitTicketService;

        private readonly ISaleCenterRepository saleCenterRepository;

        private readonly IAuditEventDAO auditory;

        public EndPartialTicketClosingHandler(ITicketRepository ticketRepository, ISplitTicketService splitTicketService, IAuditEventDAO auditory, ISaleCenterRepository saleCenterRepository) {
            this.ticketRepository = ticketRepository;
            this.splitTicketService = splitTicketService;
            this.auditory = auditory;
            this.saleCenterRepository = saleCenterRepository;
        }

        public override AbstractMessage Handle(EndPartialTicketClosingRequest message) {
            using (IGenericTransaction session = UnitOfWork.Current.BeginTransaction()) {
                // The original ticket is loaded for modification because it is changed; the
                // closing ticket is only read to fill the audit details.
                var originalTicket = this.ticketRepository.GetForModification(message.OriginalTicketId, message.Sender.PosId);
                var closingTicket = this.ticketRepository.GetForReadOnly(message.ClosingTicketId);

                var saleCenter = this.saleCenterRepository.FindById(originalTicket.SaleCenterId);
                UpdatePendingTicket(this.splitTicketService, originalTicket, saleCenter.PriceList, message.OriginalTableCompanions, message.ClosingQuantities);

                // The audit event is tied to the original ticket's global id, while its details
                // list the closing ticket's lines.
                this.auditory.Register(Audit
                    .Event(AuditEventType.Ticket_EndPartialClosing, message, originalTicket.GlobalId)
                    .Text(Res.Msg.MSG_TICKET_END_PARTIAL_TICKET_CLOSING, Audit.String(originalTicket))
                    .Details(Localize.Text(Res.Msg.MSG_TICKET_END_PARTIAL_TICKET_CLOSING_DETAILS, Audit.Details(closingTicket.Lines, false))));

                // Commit comes after both the ticket update and the audit entry, so an exception
                // in either leaves nothing committed.
                session.Commit();
                return new EndPartialTicketClosingResponse();
            }
        }

        public static void UpdatePendingTicket(
            ISplitTicketService service,
            Ticket originalTicket,
            PriceList saleCenterPriceList,
            int? originalTableCompanions,
            Bus.Sales.Tickets.DTOs.ClosingQuantityDTO[] closingQuantities) {
            // This is computed before MoveLinesToPending changes the lines, so it is judged
            // against the ticket as it stood.
            bool closingTheWholeTicket = service.IsClosingTheWholeTicket(originalTicket, closingQuantities);

            service.MoveLinesToPending(originalTicket, closingQuantities);

            // The per-diner share is the current minimum amount divided by the current diner
            // count, rounded to three decimals. With no diner count, the share is zero. Example: a
            // minimum of 100 with 3 diners gives 33.333.
            var perDiner = Math.Round(originalTicket.TableCompanions == null ? decimal.Zero : originalTicket.MinRequiredAmount / originalTicket.TableCompanions.Value, 3);

            // A null new diner count counts as zero, which makes the new minimum zero. In the
            // example above, 2 remaining diners give 2 × 33.333 = 66.666.
            originalTicket.MinRequiredAmount = originalTableCompanions.GetValueOrDefault() * perDiner;

            originalTicket.SetTableCompanions(originalTableCompanions, Maybe<SoldProduct>.Empty, null, null, null, perDiner);

            // When the whole ticket was closed, the pending ticket is reset: payments, buyer
            // customer, discount rate, cash discount and user price list are all cleared. The sale
            // center's price list is passed to the calls that clear the customer and the user
            // price list.
            if (closingTheWholeTicket) {
                originalTicket.ClearAllPayments();
                originalTicket.SetBuyerCustomer(Maybe<BuyerCustomer>.Empty, Maybe<PriceList>.Empty, saleCenterPriceList, true, true);
                originalTicket.SetDiscountRate(decimal.Zero, null);
                originalTicket.SetCashDiscount(decimal.Zero);
                originalTicket.ClearUserPriceList(Maybe<PriceList>.Empty, saleCenterPriceList);
            }

            // Once no lines remain, the ticket also loses its preparation number.
            if (!originalTicket.Lines.Any()) {
                originalTicket.RemovePreparationNumber();
            }
        }

    }
}
