/*
 * Creates a delivery note from sales orders on an admin's request and answers with a sale summary.
 * Params from the request are bound to the sender's user, and the delivery note service creates
 * the note. The note's totals and serial number are then copied into a SaleDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateDeliveryNoteFromSalesOrderFromAdminHandler : AutoCommitMessageHandler<CreateDeliveryNoteFromSalesOrderFromAdminRequest>
{
    private readonly IDeliveryNoteService deliveryNoteService;
    private readonly ICreateDocumentParamsFactory paramsFactory;

    public CreateDeliveryNoteFromSalesOrderFromAdminHandler(IDeliveryNoteService deliveryNoteService, ICreateDocumentParamsFactory paramsFactory)
    {
        this.deliveryNoteService = deliveryNoteService;
        this.paramsFactory = paramsFactory;
    }

    protected override AbstractMessage Process(CreateDeliveryNoteFromSalesOrderFromAdminRequest request)
    {
        // Only the user id is needed here, and the sender must carry one.
        var createDeliveryNoteParams = paramsFactory.DeliveryNoteParamsFromSalesOrdersFromAdmin(request.Params, userId: request.Sender.UserId.Value);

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
