/*
 * Adds to the generic internal supplier repository a lookup by supplier id that returns a Maybe.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IInternalSupplierRepository : IRepository<InternalSupplier>
    {
        Maybe<InternalSupplier> FindBySupplierId(Int32 id);
    }
}
