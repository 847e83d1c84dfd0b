/*
 * Creates one invoice from a set of delivery notes on a terminal's request and returns it as a
 * sale. Params are built from the request and the sender's POS and user ids, the invoice service
 * invoices the listed notes, and the sale mapper shapes the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateDeliveryNotesInvoiceFromPosHandler : AutoCommitMessageHandler<CreateDeliveryNotesInvoiceFromPosRequest>
{
    private readonly ILastSaleMapper saleMapper;
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IInvoiceService invoiceService;

    public CreateDeliveryNotesInvoiceFromPosHandler(
        ILastSaleMapper saleMapper,
        ICreateDocumentParamsFactory paramsFactory,
        IInvoiceService invoiceService)
    {
        this.paramsFactory = paramsFactory;
        this.invoiceService = invoiceService;
        this.saleMapper = saleMapper;
    }

    protected override AbstractMessage Process(CreateDeliveryNotesInvoiceFromPosRequest request)
    {
        // Registered before the invoice is created so a printer failure raised meanwhile is
        // returned as a print error.
        On<PrinterFailedEvent>(x => FailWith<CALVILIO.POS.Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
        
        var receiveParams = paramsFactory.InvoiceParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

        var invoice = invoiceService.CreateFromNotes(request.Sender, request.DeliveryNoteIds, receiveParams);

        return new CreateDeliveryNotesInvoiceFromPosResponse
        {
            Sale = saleMapper.Map(invoice)
        };
    }
}
