/*
 * Extends the generic product tag repository with a lookup of many tags by an array of ids.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IProductTagRepository : IRepository<ProductTag>
    {
        IEnumerable<ProductTag> FindByIds(Int32[] ids);
    }
}
