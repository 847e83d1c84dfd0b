/*
 * Returns the categories and the families tied to one warehouse id.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services
{
    public interface IDataByWarehouseService
    {
        IEnumerable<Category> GetCategoriesBy(int warehouseId);
        IEnumerable<Family> GetFamiliesBy(int warehouseId);
    }
}
