/*
 * Converts a basic invoice to a standard one on an admin's request. The request's params become
 * conversion params bound to the sender's user, and the invoice service converts the invoice named
 * by id. The handler then returns an empty response. A printer failure during the work is reported
 * as a print error.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class ConvertoToStandardInvoiceFromAdminHandler : AutoCommitMessageHandler<ConvertToStandardInvoiceFromAdminRequest>
{
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IInvoiceService invoiceService;

    public ConvertoToStandardInvoiceFromAdminHandler(
        ICreateDocumentParamsFactory paramsFactory,
        IInvoiceService invoiceService)
    {
        this.paramsFactory = paramsFactory;
        this.invoiceService = invoiceService;
    }

    protected override AbstractMessage Process(ConvertToStandardInvoiceFromAdminRequest request)
    {
        On<PrinterFailedEvent>(x => FailWith<CALVILIO.POS.Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));

        var receiveParams = paramsFactory.ConvertToStandardParamsFromAdmin(request.Params, userId: request.Sender.UserId.Value);

        // The converted invoice is discarded because the admin response carries no sale data.
        _ = invoiceService.ConvertToStandard(request.Sender, request.BasicInvoiceId, receiveParams);

        return new ConvertToStandardInvoiceFromAdminResponse();
    }
}
