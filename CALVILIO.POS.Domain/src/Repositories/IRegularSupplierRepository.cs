/*
 * Links products to regular suppliers. FindBy takes both ids and returns one record, while the
 * other two lookups return arrays for one product or for one supplier.
 */
using System;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IRegularSupplierRepository : IRepository<RegularSupplier>
    {
        RegularSupplier FindBy(Int32 productId, Int32 supplierId);
        RegularSupplier[] FindByProductId(Int32 productId);
        RegularSupplier[] FindBySupplierId(Int32 supplierId);
    }
}
