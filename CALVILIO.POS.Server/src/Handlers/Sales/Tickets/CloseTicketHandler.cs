/*
 * Closes a ticket from a POS into an invoice and returns the mapped sale, recording a gift-ticket
 * audit when asked. A printer-failure callback is set up first. The invoice service then creates
 * the invoice from the ticket with parameters from the request params and the sender's POS and
 * user ids. If no printer failure was reported and PrintGiftTicket is set, an audit event is
 * registered against the invoice's first ticket global id.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using Castle.Core.Internal;

    using CALVILIO.POS.Bus.Common.Errors;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    using System.Linq;

    public class CloseTicketHandler : AutoCommitMessageHandler<CloseTicketFromPosRequest>
    {
        private readonly ILastSaleMapper saleMapper;
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IInvoiceService invoiceService;
        private readonly IAuditEventDAO audit;

        public CloseTicketHandler(ILastSaleMapper saleMapper, ICreateDocumentParamsFactory paramsFactory, IInvoiceService invoiceService, IAuditEventDAO audit)
        {
            this.paramsFactory = paramsFactory;
            this.invoiceService = invoiceService;
            this.audit = audit;
            this.saleMapper = saleMapper;
        }

        protected override AbstractMessage Process(CloseTicketFromPosRequest request)
        {
            // Set to true inside the printer-failure callback, so the gift-ticket audit below is
            // skipped when printing failed.
            var hasFailed = false;
            On<PrinterFailedEvent>(x => FailWith<PrintError>(e =>
            {
                e.Message = x.ErrorMessage;
                hasFailed = true;
            }));
            var invoice = invoiceService.CreateFromTicket(request.Sender, request.TicketId, paramsFactory.InvoiceParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value));
            // Both conditions must hold; a requested gift ticket whose printing failed is not
            // audited as printed.
            if (!hasFailed && request.Params.PrintGiftTicket)
            {
                audit.Register(Audit.Event(AuditEventType.Ticket_Gift, request, invoice.GetTicketGlobalIds().First())
                    .Text(Res.Msg.MSG_GIFT_TICKET_PRINTED, Audit.String(invoice)));
            }
            return new CloseTicketFromPosResponse() { Sale = saleMapper.Map(invoice) };
        }

    }
}
