/*
 * Loads a stock change for the client's edit form. Inside a transaction, it fails with a localized
 * error when the id is unknown and checks that the sender may edit the document. It then maps the
 * document to its edition DTO and rolls the transaction back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class EditStockChangeHandler : AbstractMessageHandler<EditStockChangeRequest>
{
    private readonly IStockChangeRepository repository;
    private readonly IStockChangeForEditionMapper mapper;
    private readonly IWarehouseDocumentService service;

    public EditStockChangeHandler(IStockChangeRepository repository, IStockChangeForEditionMapper mapper, IWarehouseDocumentService service)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.service = service;
    }

    public override AbstractMessage Handle(EditStockChangeRequest message)
    {
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var stockChange = repository.GetById(message.Id);
            if (stockChange == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_STOCK_CHANGE_NOT_FOUND));
            }
            // The permission check runs only after the existence check, so an unknown id reports
            // not-found rather than a permission error.
            service.AssertUserCanEditStockChange(message.Sender.UserId.Value, message.Id);
            var response = new EditStockChangeResponse() { Data = mapper.Map(stockChange, message.Sender.UserId.Value) };
            // The transaction is rolled back rather than committed, so nothing done to loaded
            // entities during the check or mapping is kept. The response was built first, so it
            // already holds the mapped data.
            transaction.Rollback();
            return response;
        }
    }
}
