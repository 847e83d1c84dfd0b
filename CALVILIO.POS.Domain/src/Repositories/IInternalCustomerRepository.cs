/*
 * Finds internal customers by warehouse id or by customer id. Each lookup returns a Maybe, which
 * lets it report that no match was found.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IInternalCustomerRepository : IRepository<InternalCustomer>
    {
        Maybe<InternalCustomer> FindByWarehouseId(Int32 id);
        Maybe<InternalCustomer> FindByCustomerId(Int32 id);
    }
}
