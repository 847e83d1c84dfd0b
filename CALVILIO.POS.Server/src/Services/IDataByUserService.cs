/*
 * Returns sequences of domain entities for a user id: users, warehouses, suppliers, families,
 * categories, sale centers, pos groups, workplaces, named discounts, email accounts and price
 * lists. Each method takes only the user id, so per-user lists of catalogue, security and mailing
 * data all come through this one service.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.Services
{
    public interface IDataByUserService
    {
        IEnumerable<User> GetUsers(int userId);
        IEnumerable<Warehouse> GetWarehousesBy(int userId);
        IEnumerable<Supplier> GetSuppliersBy(int userId);
        IEnumerable<Family> GetFamiliesByUser(int userId);
        IEnumerable<Category> GetCategoriesBy(int userId);
        IEnumerable<SaleCenter> GetSaleCentersBy(int userId);
        IEnumerable<PosGroup> GetPosGroupsBy(int userId);
        IEnumerable<Workplace> GetWorkplacesBy(int userId);
        IEnumerable<NamedDiscount> GetNamedDiscountsBy(int userId);
        IEnumerable<EmailAccount> GetEmailAccounts(int userId);
        IEnumerable<PriceList> GetPriceListBy(int userId);
    }
}
