/*
 * Cancels a batch of delivery notes from web admin, one service call per id. A printer failure
 * raised during the work is turned into a PrintError failure that carries the printer's message.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CancelDeliveryNotesFromAdminHandler : AutoCommitMessageHandler<CancelDeliveryNotesFromAdminRequest>
{
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IDeliveryNoteService service;

    public CancelDeliveryNotesFromAdminHandler(ICreateDocumentParamsFactory paramsFactory, IDeliveryNoteService service)
    {
        this.paramsFactory = paramsFactory;
        this.service = service;
    }

    protected override AbstractMessage Process(CancelDeliveryNotesFromAdminRequest request)
    {
        // The subscription must be in place before the loop, so failures from any cancellation are
        // caught.
        this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => e.Message = x.ErrorMessage));

        foreach (var deliveryNoteId in request.DeliveryNoteIds)
        {
            // Parameters are rebuilt for each note from the same business day, closing POS and
            // user. An empty id list cancels nothing and still returns a response.
            var @params = this.paramsFactory.DeliveryNoteCancelParamsFromAdmin(request.BusinessDay, request.ClosingPosId, request.Sender.UserId!.Value);
            this.service.Cancel(request.Sender, deliveryNoteId, @params);
        }

        return new CancelDeliveryNotesFromAdminResponse();
    }
}
