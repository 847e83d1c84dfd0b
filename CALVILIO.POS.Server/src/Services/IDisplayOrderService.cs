/*
 * Saves and applies display order. It stores the order of a product group's products and of a pos
 * group's product groups from ISortableDTO sequences. It then sorts product groups, a product
 * group's priced products, category and family products, and category and family sale formats.
 * Category and family product sorting is generic over reference types with identity, so any
 * IWithIdentity class can be ordered.
 */
namespace CALVILIO.POS.Server.Services
{
    using System.Collections.Generic;
    using CALVILIO.Common;
    using CALVILIO.POS.Bus.Common;
    using CALVILIO.POS.Common.Ordering;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Restaurant;

    public interface IDisplayOrderService
    {
        void SetProductsOf(IProductGroup group, IEnumerable<ISortableDTO> products);
        
        void SetProductGroups(int posGroupId,IEnumerable<ISortableDTO> productGroups);
        
        IEnumerable<IProductGroup> SortProductGroups(int posGroupId, IEnumerable<IProductGroup> groups);
        /// <summary>
        /// Product group products are located by both group type and group id.
        /// </summary>
        IEnumerable<PricedProduct> SortProductGroupProducts(ProductGroupType type, int productGroupId, IEnumerable<PricedProduct> products);
        
        IEnumerable<T> SortCategoryProducts<T>(int categoryId, IEnumerable<T> products) where T : class, CALVILIO.Common.IWithIdentity;
        IEnumerable<T> SortFamilyProducts<T>(int familyId, IEnumerable<T> products) where T : class, CALVILIO.Common.IWithIdentity;

        IEnumerable<SaleFormat> SortCategorySaleFormats(int categoryId, IEnumerable<SaleFormat> saleFormats);
        IEnumerable<SaleFormat> SortFamilySaleFormats(int familyId, IEnumerable<SaleFormat> saleFormats);
    }
}
