/*
 * Extends the generic preparation type repository with a check whether a type id is used by
 * products.
 */
using System;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPreparationTypeRepository : IRepository<PreparationType>
    {
        Boolean IsUsedInProducts(Int32 typeId);
    }
}
