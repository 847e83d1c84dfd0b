/*
 * Extends the generic sale format repository with many lookups: by product, category, family and
 * digital menu; base formats by product, by direct sale or by PLU; and lists of ids. It also reads
 * a default VAT id and removes addins by sale format ids.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISaleFormatRepository : IRepository<SaleFormat>
    {
        IEnumerable<SaleFormat> FindByProduct(ProductBase source);
        /// <summary>
        /// The ids are params, so callers can pass single ids directly, such as
        /// FindBaseByProduct(3, 7), or an array.
        /// </summary>
        IEnumerable<SaleFormat> FindBaseByProduct(params Int32[] productIds);
        IEnumerable<SaleFormat> FindBaseFormatsEnabledForDirectSale();
        IEnumerable<SaleFormat> FindByCategory(Category category);
        IEnumerable<SaleFormat> FindBaseFormatsSaleablesAsMainByCategory(Category category);
        SaleFormat FindBaseFormatByPriceLookUpCode(String plu);
        /// <summary>
        /// Returns only Int32 ids for the category, not the entities that FindByCategory returns.
        /// </summary>
        Int32[] FindIdsByCategory(Category category);
        IEnumerable<SaleFormat> FindByFamily(Family family);
        IEnumerable<SaleFormat> FindByDigitalMenu(DigitalMenu menu);

        /// <summary>
        /// Takes any IEnumerable&lt;int&gt;, unlike the Int32[] used by most other FindByIds calls
        /// here.
        /// </summary>
        IEnumerable<SaleFormat> FindByIds(IEnumerable<int> saleFormatIds);
        /// <summary>
        /// The nullable return lets a sale format yield no default VAT id.
        /// </summary>
        Int32? GetDefaultVatId(int saleFormatId);
        void RemoveAddins(int[] addinSaleFormatIds);
    }
}
