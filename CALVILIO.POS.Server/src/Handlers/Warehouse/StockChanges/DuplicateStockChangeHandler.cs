/*
 * Builds an editable copy of an existing stock change and returns it without storing it. Inside a
 * transaction, the handler loads the document and checks that the sender may duplicate it. It then
 * maps the document to its edition form and resets the fields that would otherwise tie the copy to
 * the original.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class DuplicateStockChangeHandler : AbstractMessageHandler<DuplicateStockChangeRequest>
{
    private readonly IStockChangeRepository repository;
    private readonly IStockChangeForEditionMapper mapper;
    private readonly IWarehouseDocumentService service;

    public DuplicateStockChangeHandler(IStockChangeRepository repository, IStockChangeForEditionMapper mapper,
        IWarehouseDocumentService service)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.service = service;
    }

    public override AbstractMessage Handle(DuplicateStockChangeRequest message)
    {
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var stockChange = repository.GetById(message.Id);
            // The permission check runs after loading but before mapping, so a refused user gets
            // no copy.
            service.AssertUserCanDuplicateStockChange(message.Sender.UserId.Value, message.Id);
            var duplic = mapper.Map(stockChange, message.Sender.UserId.Value);
            // With Id 0, Draft state and no reception date, the copy reads as a fresh document
            // that has not been sent. Its reason text is passed through GetCopyOfText.
            duplic.Id = 0;
            duplic.Reason = duplic.Reason.GetCopyOfText();
            duplic.TransferState = TransferState.Draft;
            duplic.ReceptionDate = null;
            // Only the mapped copy goes back to the caller. No new stock change is saved in this
            // method.
            transaction.Commit();

            return new DuplicateStockChangeResponse() { Data = duplic };
        }
    }
}
