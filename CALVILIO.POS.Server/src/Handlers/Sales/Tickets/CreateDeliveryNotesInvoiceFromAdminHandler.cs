/*
 * Creates one invoice from a set of delivery notes on an admin's request. The request's params are
 * bound to the sender's user, the invoice service invoices the notes listed by id, and an empty
 * response is returned. A printer failure becomes a print error carrying the printer's message.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateDeliveryNotesInvoiceFromAdminHandler : AutoCommitMessageHandler<CreateDeliveryNotesInvoiceFromAdminRequest>
{
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IInvoiceService invoiceService;

    public CreateDeliveryNotesInvoiceFromAdminHandler(
        ICreateDocumentParamsFactory paramsFactory,
        IInvoiceService invoiceService)
    {
        this.paramsFactory = paramsFactory;
        this.invoiceService = invoiceService;
    }

    protected override AbstractMessage Process(CreateDeliveryNotesInvoiceFromAdminRequest request)
    {
        On<PrinterFailedEvent>(x => FailWith<CALVILIO.POS.Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
        
        var receiveParams = paramsFactory.InvoiceParamsFromAdmin(request.Params, request.Sender.UserId.Value);

        // The new invoice is discarded since the admin response has no fields to fill.
        _ = invoiceService.CreateFromNotes(request.Sender, request.DeliveryNoteIds, receiveParams);

        return new CreateDeliveryNotesInvoiceFromAdminRespone();
    }
}
