/*
 * Answers a request for the invoice preview of a ticket given by a global id string. The ticket is
 * loaded read-only and its invoice is looked up by the ticket's internal id. With no invoice, a
 * fallback response is returned. Otherwise the response is filled from three sources: the
 * invoice's standard-conversion check, a print job batch built for the invoice's terminal, and the
 * terminal workplace's email account.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetInvoicePreviewByTicketGlobalIdHandler : AutoCommitMessageHandler<GetInvoicePreviewByTicketGlobalIdRequest>
    {
        readonly IPrintJobBatchFactory batchFactory;
        readonly IInvoiceRepository invoiceRepository;
        readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;
        readonly ITicketRepository ticketRepository;

        public GetInvoicePreviewByTicketGlobalIdHandler(
            IInvoiceRepository invoiceRepository,
            IMapper<PrintPreview, PrintPreviewDTO> mapper,
            IPrintJobBatchFactory batchFactory,
            ITicketRepository ticketRepository)
        {
            this.invoiceRepository = invoiceRepository;
            this.batchFactory = batchFactory;
            this.ticketRepository = ticketRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetInvoicePreviewByTicketGlobalIdRequest message)
        {
            // Guid.Parse throws FormatException when TicketGlobalId is not a valid GUID string, so
            // a malformed id fails before any repository lookup.
            var ticket = ticketRepository.GetForReadOnly(Guid.Parse(message.TicketGlobalId));
            var invoice = invoiceRepository.FindByTicketId(ticket.Id);

            // With no invoice for the ticket, the response still carries a non-null, empty
            // preview, and both flags are off.
            if (invoice == null)
            {
                return new GetInvoicePreviewByTicketGlobalIdResponse
                {
                    Reason = Localize.Text(Msg.MSG_INVOICE_CANNOT_BE_EMITED),
                    CanBeConvertedToStandard = false,
                    Preview = new PrintPreviewDTO(),
                    CanBeSentByEmail = false
                };
            }

            var result = invoice.CanConvertToStandard(invoiceRepository);

            var job = batchFactory.Create(invoice.Pos, invoice, false);

            // Only the first mapped preview is kept. First throws InvalidOperationException if the
            // batch yields no preview.
            var preview = job.GetPrintPreview()
                .Select(mapper.Map)
                .First();

            // Email is offered only when the workplace's email account is not equal to
            // EmailAccount.Null.
            return new GetInvoicePreviewByTicketGlobalIdResponse
            {
                Reason = result.reason,
                CanBeConvertedToStandard = result.canConvert,
                Preview = preview,
                CanBeSentByEmail = !invoice.Pos.Workplace.EmailAccount.Equals(EmailAccount.Null)
            };
        }
    }
}
