/*
 * Turns a PricedProduct into a ProductForSaleDTO in four roles: main, addin, menu item, or addin
 * in a menu. Only MapAsMain takes an optional coupon code.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services
{
    public interface IPricedProductMapper
    {
        ProductForSaleDTO MapAsMain(PricedProduct product, string couponCode = "");
        ProductForSaleDTO MapAsAddin(PricedProduct product);
        ProductForSaleDTO MapAsMenuItem(PricedProduct product);
        ProductForSaleDTO MapAsAddinInMenu(PricedProduct product);
    }
}
