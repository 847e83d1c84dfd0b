/*
 * Declares loading, lookup, saving and deleting of products and menus. It finds catalogue products
 * by id, PLU, barcode, family, category, ingredient or recipe. It also offers ticket-aware queries
 * that return PricedProduct values for sale. The last calls adjust products when a warehouse is
 * added or deleted.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IProductRepository
    {
        /// <summary>
        /// Load and FindById both take an id and return a ProductBase. FindProductById and
        /// FindMenuById return the concrete Product or Menu types instead.
        /// </summary>
        ProductBase Load(Int32 id);
        IEnumerable<ProductBase> LoadByIds(Int32[]  ids);
        Product FindProductById(Int32 id);
        Product FindProductByPriceLookUpCode(String plu);
        Menu FindMenuById(Int32 id);
        ProductBase FindById(Int32 id);
        void Delete(ProductBase product);
        void Save(ProductBase product);
        
        /// <summary>
        /// Takes the product id of an ingredient and returns products that list it as such.
        /// </summary>
        IList<ProductBase> FindParentsByIngredient(Int32 productId);
        IList<ProductBase> FindAllWithRecipe();
        IList<ProductBase> FindByFamily(Family family);
        IList<ProductBase> FindByCategory(Category category);
        ProductBase FindByBarcode(String barcode);
        
        /// <summary>
        /// Every PricedProduct query from here on takes a ticketId, so its results depend on the
        /// ticket as well as on the search key.
        /// </summary>
        IList<PricedProduct> FindSaleableAsMainByFamily(Int32 familyId, Int32 ticketId);
        IList<PricedProduct> FindSaleableAsMainByCategory(Int32 categoryId, Int32 ticketId);
        IList<PricedProduct> FindSaleableAsAddinByRole(Int32 addinRoleId, Int32 ticketId);
        IList<PricedProduct> FindSaleableAsMainFormatsByProduct(Int32 productId, Int32 ticketId);
        /// <summary>
        /// posId is nullable, so a text search can run without a POS. GetMaxFindByTextResults
        /// returns an Int32 that callers can read alongside this search.
        /// </summary>
        IList<PricedProduct> FindSaleableAsMainByText(String text, Int32 ticketId, Int32? posId);

        /// <summary>
        /// Overloads FindByBarcode: with a ticketId it returns a PricedProduct, without one it
        /// returns a ProductBase.
        /// </summary>
        PricedProduct FindByBarcode(String barcode, Int32 ticketId);
        PricedProduct FindByPriceLookUpCode(String code, Int32 ticketId);
        PricedProduct FindById(Int32 id, Int32 ticketId);
        IEnumerable<Menu> FindSaleableMenus();
        /// <summary>
        /// The warehouse parameters are written Warehouse.Warehouse because Warehouse is also a
        /// namespace under Domain.
        /// </summary>
        void UpdateProductsFromDeletedWarehouse(Warehouse.Warehouse warehouse);
        void UpdateProductForNewWarehouse(Warehouse.Warehouse warehouse);
        Int32 GetMaxFindByTextResults();
    }
}
