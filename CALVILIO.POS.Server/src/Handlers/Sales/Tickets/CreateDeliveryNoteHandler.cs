/*
 * Creates a delivery note for an existing ticket on a terminal's request and answers with the
 * resulting sale. Params built from the request and the sender's POS and user ids go to the
 * delivery note service together with the ticket id. The sale mapper receives both the note and
 * the request. A printer failure is reported as a print error.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateDeliveryNoteHandler : AutoCommitMessageHandler<CreateDeliveryNoteFromPosRequest>
{
    private readonly ILastSaleMapper saleMapper;
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IDeliveryNoteService service;

    public CreateDeliveryNoteHandler(ILastSaleMapper saleMapper,
        ICreateDocumentParamsFactory paramsFactory,
        IDeliveryNoteService service)
    {
        this.saleMapper = saleMapper;
        this.paramsFactory = paramsFactory;
        this.service = service;
    }

    protected override AbstractMessage Process(CreateDeliveryNoteFromPosRequest request)
    {
        On<PrinterFailedEvent>(x => FailWith<CALVILIO.POS.Bus.Common.Errors.PrintError>(e => { e.Message = x.ErrorMessage; }));
        
        var receiveParams = paramsFactory.DeliveryNoteParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

        var receipt = service.Create(request.Sender, request.TicketId, receiveParams);

        // Unlike the invoice handlers, this mapper call is also given the request.
        return new CreateDeliveryNoteFromPosResponse
        {
            Sale = saleMapper.Map(receipt, request)
        };
    }
}
