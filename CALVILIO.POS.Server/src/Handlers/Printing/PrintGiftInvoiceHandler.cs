/*
 * Prints a gift ticket for an invoice at the sender's point of sale and records a gift-ticket
 * audit event listing the printed lines. The printed item lines can be limited to a chosen subset.
 * The POS comes from the request sender, and the forced PosId!.Value access throws when no POS id
 * is set. Printed() is not called on the invoice here, so this handler does not touch its print
 * state.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using System.Linq;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Bus.Common.DTOs;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class PrintGiftInvoiceHandler : AutoCommitMessageHandler<PrintGiftInvoiceRequest> {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;
        
        public PrintGiftInvoiceHandler(IPrintJobBatchFactory batchFactory, IInvoiceRepository invoiceRepository, IPosRepository posRepository, IAuditEventDAO auditory) {
            this.batchFactory = batchFactory;
            this.invoiceRepository = invoiceRepository;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PrintGiftInvoiceRequest message) {

            var pos = posRepository.FindById(message.Sender.PosId!.Value);
            var invoice = invoiceRepository.FindById(message.InvoiceId);
            var itemLines = invoice.GetItemsLines()
                .Where(x => message.IncludeAll
                    || x.Id.IsIn(message.LineIdsIncluded)).ToArray();
            this.batchFactory.CreateForGift(pos, invoice, itemLines).Print();

            // The event is tied to the first of the invoice's ticket global ids, and First()
            // throws if the invoice has none. The details list only the filtered lines.
            this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_Gift, message,
                    invoice.GetTicketGlobalIds().First())
                .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_GIFT_TICKET_PRINTED, Audit.String(invoice))
                .Details(Audit.Details(itemLines, false)));
            
            return new PrintGiftTicketResponse();
        }
    }
}
