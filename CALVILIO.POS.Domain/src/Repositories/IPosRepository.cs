/*
 * Extends the generic POS repository, typed on PosBase, with a check whether a POS id can be
 * deleted.
 */
using System;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPosRepository : IRepository<PosBase>
    {
        Boolean CanDelete(Int32 posId);
    }
}
