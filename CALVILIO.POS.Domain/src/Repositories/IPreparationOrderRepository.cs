/*
 * Extends the generic preparation order repository with a check whether an order id is used by
 * products.
 */
using System;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPreparationOrderRepository : IRepository<PreparationOrder>
    {
        Boolean IsUsedInProducts(Int32 orderId);
    }
}
