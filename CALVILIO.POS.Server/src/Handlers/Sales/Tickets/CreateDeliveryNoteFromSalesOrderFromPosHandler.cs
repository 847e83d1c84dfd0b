/*
 * Creates a delivery note from sales orders on a terminal's request and answers with a sale
 * summary built straight from the note. The request's params are bound to the sender's POS and
 * user, both required through .Value, and the delivery note service creates the note.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateDeliveryNoteFromSalesOrderFromPosHandler : AutoCommitMessageHandler<CreateDeliveryNoteFromSalesOrderFromPosRequest>
{
    private readonly IDeliveryNoteService deliveryNoteService;
    private readonly ICreateDocumentParamsFactory paramsFactory;

    public CreateDeliveryNoteFromSalesOrderFromPosHandler(IDeliveryNoteService deliveryNoteService, ICreateDocumentParamsFactory paramsFactory)
    {
        this.deliveryNoteService = deliveryNoteService;
        this.paramsFactory = paramsFactory;
    }

    protected override AbstractMessage Process(CreateDeliveryNoteFromSalesOrderFromPosRequest request)
    {
        var createDeliveryNoteParams = paramsFactory.DeliveryNoteParamsFromSalesOrdersFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

        var deliveryNote = deliveryNoteService.Create(request.Sender, createDeliveryNoteParams);

        return new CreateDeliveryNoteFromSalesOrderFromPosResponse
        {
            Sale = new SaleDTO
            {
                PaidAmount = deliveryNote.Amount.Total - deliveryNote.PendingAmount,
                ChangeAmount = 0,
                DocumentId = deliveryNote.Id,
                NetAmount = deliveryNote.Amount.Total,
                SerialNumber = new SerialNumberDTO
                {
                    Number = deliveryNote.SerialNumber.Number,
                    SerieName = deliveryNote.SerialNumber.SerieName
                }
            }
        };
    }
}
