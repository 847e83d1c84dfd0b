/*
 * Returns the payments recorded on one invoice as DTOs. Handle loads the invoice by id and maps
 * each of its payments through the injected mapper. The results go into an array in the order the
 * invoice lists them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetInvoiceDocumentPaymentsHandler : AbstractMessageHandler<GetInvoiceDocumentPaymentsRequest>
{
    private readonly IInvoiceRepository invoiceRepository;
    private readonly IMapper<DocumentPayment, DocumentPaymentDTO> mapper;

    public GetInvoiceDocumentPaymentsHandler(
        IInvoiceRepository invoiceRepository,
        IMapper<DocumentPayment, DocumentPaymentDTO> mapper)
    {
        this.invoiceRepository = invoiceRepository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(GetInvoiceDocumentPaymentsRequest message)
    {
        var invoice = this.invoiceRepository.FindById(message.InvoiceId);

        // The mapper's Map is passed as a method group, so each payment is converted by exactly
        // one Map call.
        return new GetInvoiceDocumentPaymentsResponse
        {
            Payments = invoice.Payments.Select(this.mapper.Map).ToArray()
        };
    }
}
