/*
 * Extends the generic warehouse close out repository with the last close date of a warehouse. It
 * also has overloaded assertions that the warehouse of an incoming delivery note, an inventory or
 * a stock change is not closed.
 */
using CALVILIO.POS.Domain.Warehouse;
using System;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IWarehouseCloseOutRepository: IRepository<WarehouseCloseOut>
    {
        WarehouseCloseDate GetLastCloseOutDate(Int32 warehouseId);
        void AssertWarehouseIsNotClosed(IncomingDeliveryNote note);
        void AssertWarehouseIsNotClosed(Inventory inventory);
        void AssertWarehouseIsNotClosed(StockChange stockChange);
    }
}
