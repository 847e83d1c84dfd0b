/*
 * Extends the generic product data sheet repository with lookups by product id, either one id or
 * an array of ids.
 */
using System;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IProductDataSheetRepository : IRepository<ProductDataSheet>
    {
        ProductDataSheet FindByProduct(Int32 id);
        ProductDataSheet[] FindByProducts(Int32[] ids);
    }
}
