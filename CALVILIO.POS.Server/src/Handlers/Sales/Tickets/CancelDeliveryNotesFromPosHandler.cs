/*
 * Cancels a batch of delivery notes requested from a POS terminal, making one service call per id.
 * Unlike the web-admin variant, the parameters come from the sender's own POS and user, plus the
 * request's ShouldPrint choice. A printer failure raised during cancellation is converted into a
 * PrintError failure carrying the printer's message.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CancelDeliveryNotesFromPosHandler : AutoCommitMessageHandler<CancelDeliveryNotesFromPosRequest>
{
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IDeliveryNoteService service;

    public CancelDeliveryNotesFromPosHandler(ICreateDocumentParamsFactory paramsFactory, IDeliveryNoteService service)
    {
        this.paramsFactory = paramsFactory;
        this.service = service;
    }

    protected override AbstractMessage Process(CancelDeliveryNotesFromPosRequest request)
    {
        // Registered before the loop so every cancellation in the batch is covered.
        this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => e.Message = x.ErrorMessage));

        foreach (var deliveryNoteId in request.DeliveryNoteIds)
        {
            // PosId and UserId are read with the ! operator, so the sender must carry both. An
            // empty id list simply returns the response.
            var @params = this.paramsFactory.DeliveryNoteCancelParamsFromPos(request.ShouldPrint, request.Sender.PosId!.Value, request.Sender.UserId!.Value);
            this.service.Cancel(request.Sender, deliveryNoteId, @params);
        }

        return new CancelDeliveryNotesFromPosResponse();
    }
}
