/*
 * Records the reception of a stock change. The handler checks that the sender may receive it,
 * loads the document for modification, and builds one received quantity with its lot for each
 * request line. It sets the reason and calls Receive with the date, the lines and the FixMode.
 * Receive may hand back a loss document; when it does, the loss is saved and audited as a separate
 * event. The response is the received document mapped for edition.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.Linq;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class ReceiveStockChangeHandler : AutoCommitMessageHandler<ReceiveStockChangeRequest>
{
    private readonly IStockChangeRepository repository;
    private readonly IStockChangeForEditionMapper mapper;
    private readonly IAuditEventDAO auditory;
    private readonly IWarehouseDocumentService service;
    private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

    public ReceiveStockChangeHandler(IStockChangeRepository repository, IStockChangeForEditionMapper mapper,
        IAuditEventDAO auditory, IWarehouseDocumentService service, IWarehouseCloseOutRepository warehouseCloseOutRepository)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.auditory = auditory;
        this.service = service;
        this.warehouseCloseOutRepository = warehouseCloseOutRepository;
    }

    protected override AbstractMessage Process(ReceiveStockChangeRequest request)
    {
        service.AssertUserCanReceiveStockChange(request.Sender.UserId.Value, request.StockChangeId);
        var stockChange = repository.GetForModification(request.StockChangeId);
        // Each request line supplies the id of the line it refers to, the received quantity, and
        // the lot's id and number.
        var lines = request.Lines.Select(x => new StockChangeReceivedQuantity(x.Id, x.Quantity,
            new PurchasedLot(x.Lot.Id, x.Lot.Number))).ToArray();
        stockChange.Reason = request.Reason;
        // Reason is set first, so it is part of the document when Receive runs. The loss comes out
        // as a Maybe that Receive fills or leaves empty.
        stockChange.Receive(request.ReceptionDate, lines, request.FixMode, out Maybe<StockChange> loss);
        // This check runs on the document as Receive left it. If it throws, no audit event is
        // registered and no loss is saved here.
        warehouseCloseOutRepository.AssertWarehouseIsNotClosed(stockChange);
        stockChange.Updated();

        auditory.Register(Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.StockChange_Receive, request).
          Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_STOCK_CHANGE_RECEIVE, String(stockChange), request.ReceptionDate).
          Details(Details(stockChange))
          );

        // Apply runs the block only when a loss is present. The loss is saved and flushed to the
        // database before Updated and the audit text describe it.
        loss.Apply(each =>
        {
            repository.Save(each);
            UnitOfWork.Current.Flush();
            each.Updated();
            auditory.Register(Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.StockChange_LossCreated, request).
            Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_STOCK_CHANGE_LOSS_CREATED_SAVED, String(each)).
            Details(Details(each))
            );
        });

        // Mapped after reception, so the client gets the document's new state.
        return new ReceiveStockChangeResponse() { Data = mapper.Map(stockChange, request.Sender.UserId.Value) };
    }
}
