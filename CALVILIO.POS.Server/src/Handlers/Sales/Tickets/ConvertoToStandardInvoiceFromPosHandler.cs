/*
 * Converts a basic invoice to a standard one on a terminal's request and answers with the
 * resulting sale. Conversion params are built from the request's params plus the sender's POS and
 * user ids, and the invoice service converts the invoice. The sale mapper then turns the new
 * invoice into the response. A printer failure during the work becomes a print error carrying the
 * printer's message.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class ConvertoToStandardInvoiceFromPosHandler : AutoCommitMessageHandler<ConvertToStandardInvoiceFromPosRequest>
{
    private readonly ILastSaleMapper saleMapper;
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IInvoiceService invoiceService;

    public ConvertoToStandardInvoiceFromPosHandler(
        ILastSaleMapper saleMapper,
        ICreateDocumentParamsFactory paramsFactory,
        IInvoiceService invoiceService)
    {
        this.paramsFactory = paramsFactory;
        this.invoiceService = invoiceService;
        this.saleMapper = saleMapper;
    }

    protected override AbstractMessage Process(ConvertToStandardInvoiceFromPosRequest request)
    {
        On<PrinterFailedEvent>(x => FailWith<CALVILIO.POS.Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
        
        // Both ids are read with .Value, so the sender must carry a POS and a user.
        var receiveParams = paramsFactory.ConvertToStandardParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

        var invoice = invoiceService.ConvertToStandard(request.Sender, request.BasicInvoiceId, receiveParams);

        return new ConvertToStandardInvoiceFromPosResponse
        {
            Sale = saleMapper.Map(invoice)
        };
    }
}
