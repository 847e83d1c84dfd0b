/*
 * Answers catalogue queries. It returns product groups for all, by group, by point of sale and
 * sale center, or by id and type. It also returns saleable PricedProduct items by group, add-in
 * role, formats of a product, text, barcode, price lookup code, product id or sale format id.
 * Every saleable lookup takes a ticketId alongside its key.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Services
{
    public interface ICatalogueService
    {
        IEnumerable<IProductGroup> GetAllProductGroups();

        IEnumerable<IProductGroup> GetProductGroupsByGroup(int groupId);

        IEnumerable<IProductGroup> GetProductGroupsByPos(int posId, int saleCenterId);

        IEnumerable<PricedProduct> GetSaleableAsMainByProductGroup(ProductGroupType type, int productGroupId, int ticketId);
        
        IEnumerable<PricedProduct> GetSaleableAsAddinByRole(int addinRoleId, int ticketId);

        IEnumerable<PricedProduct> GetSaleableAsMainFormatsByProduct(int productId, int ticketId);

        /// <summary>
        /// posId is nullable, so a text search can be made without naming a point of sale;
        /// GetMaxTextSearchResults returns an int limit.
        /// </summary>
        IEnumerable<PricedProduct> GetSaleableAsMainByText(string text, int ticketId, int? posId);
        
        PricedProduct GetSaleableAsMainByBarcode(string barcode, int ticketId);

        IProductGroup GetProductGroup(int id, ProductGroupType type);

        PricedProduct GetSaleableAsMainByPriceLookUpCode(string code, int ticketId);

        PricedProduct GetSaleableAsMainByProductId(int productId, int ticketId);

        PricedProduct GetSaleableAsMainBySaleFormatId(int saleFormatId, int ticketId);

        int GetMaxTextSearchResults();
    }
}
