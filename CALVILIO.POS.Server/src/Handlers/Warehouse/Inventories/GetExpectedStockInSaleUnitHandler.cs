/*
 * Reports the stock a warehouse is expected to hold of a product at a date, expressed in the
 * product's sale unit. Movements are read inside a transaction that is committed once the figure
 * is taken.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class GetExpectedStockInSaleUnitHandler(IMovementDAO movements) : AbstractMessageHandler<GetExpectedStockInSaleUnitRequest>
{
    public override AbstractMessage Handle(GetExpectedStockInSaleUnitRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            var executionBuilder = new GetExpectedStockInSaleUnitResponse();
            // The last two arguments are fixed at 0 for every request.
            executionBuilder.Stock = movements.GetStocksInSaleUnitFor(message.WarehouseId, message.Date, message.ProductId, 0, 0);
            tx.Commit();

            return executionBuilder;
        }
    }
}
