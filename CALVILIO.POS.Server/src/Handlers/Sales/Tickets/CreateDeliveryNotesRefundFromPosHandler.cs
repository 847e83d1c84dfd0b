/*
 * Refunds a set of delivery notes on a terminal's request and returns the refund invoice as a
 * sale. Refund params carry the sender's POS and user ids and mark the source as delivery notes.
 * The invoice service builds the refund from the listed notes, and the sale mapper shapes the
 * response. Printer failures become print errors.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;
public class CreateDeliveryNotesRefundFromPosHandler : AutoCommitMessageHandler<CreateDeliveryNotesRefundFromPosRequest>
{
    private readonly ILastSaleMapper saleMapper;
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IInvoiceService invoiceService;

    public CreateDeliveryNotesRefundFromPosHandler(
        ILastSaleMapper saleMapper,
        ICreateDocumentParamsFactory paramsFactory,
        IInvoiceService invoiceService)
    {
        this.paramsFactory = paramsFactory;
        this.invoiceService = invoiceService;
        this.saleMapper = saleMapper;
    }

    protected override AbstractMessage Process(CreateDeliveryNotesRefundFromPosRequest request)
    {
        On<PrinterFailedEvent>(x => FailWith<CALVILIO.POS.Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));

        // RefundSource.DeliveryNotes tells the refund params which kind of document the refund
        // starts from.
        var receiveParams = paramsFactory.RefundParamsFromPos(request.Params, request.Sender.PosId.Value,
            request.Sender.UserId.Value, RefundSource.DeliveryNotes);

        var invoice = invoiceService.RefundFromNotes(request.Sender, request.DeliveryNoteIds, receiveParams);

        return new CreateDeliveryNotesRefundFromPosResponse
        {
            Sale = saleMapper.Map(invoice)
        };
    }
}
