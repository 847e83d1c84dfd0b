/*
 * Turns a priced product into the sale DTO shown to the point of sale, in one of four roles. Each
 * public method picks the price and saleability flag for its role and calls the shared Map. Map
 * copies the product, then applies the price-list rule in EnsureFastFailureWhenPriceListIsNotSet.
 * It then flags the product as unsellable at the first failing check: saleability, missing VAT,
 * disabled VAT. The style is converted through the injected style mapper.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PricedProductMapper : IPricedProductMapper
    {
        private readonly IMapper<Style, StyleDTO> styleMapper;

        public PricedProductMapper(IMapper<Style, StyleDTO> styleMapper)
        {
            this.styleMapper = styleMapper;
        }


        /// <summary>
        /// Only this role passes a coupon code on; the other roles leave CouponCode as the empty
        /// default.
        /// </summary>
        public CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO MapAsMain(PricedProduct product, string couponCode = "")
        {
            return Map(product, product.PriceAsMain, product.SaleableAsMain, couponCode);
        }

        /// <summary>
        /// Uses the menu-item price but takes saleability from SaleableAsMain.
        /// </summary>
        public CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO MapAsMenuItem(PricedProduct product)
        {
            return Map(product, product.PriceAsMenuItem, product.SaleableAsMain);
        }

        /// <summary>
        /// IsMenu is forced to false after mapping, so a menu product sold as an add-in is not
        /// presented as a menu.
        /// </summary>
        public CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO MapAsAddin(PricedProduct product)
        {
            var dto = Map(product, product.PriceAsAddin, product.SaleableAsAddin);
            dto.IsMenu = false;

            return dto;
        }

        /// <summary>
        /// Combines the menu-item price with add-in saleability, and also clears IsMenu.
        /// </summary>
        public CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO MapAsAddinInMenu(PricedProduct product)
        {
            var dto = Map(product, product.PriceAsMenuItem, product.SaleableAsAddin);
            dto.IsMenu = false;

            return dto;
        }

        /// <summary>
        /// HasFixedPrice is true exactly when price is non-null, before the price-list rule can
        /// change it. When product.Vat is null, VatId, VatRate and SurchargeRate are zero. The
        /// preparation type and order ids become 0 when unset.
        /// </summary>
        private CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO Map(PricedProduct product, decimal? price, bool saleable, string couponCode = "")
        {
            var dto = new CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO
                          {
                              Id = product.Id,
                              Name = product.Name,
                              VatId = product.Vat != null ? product.Vat.Id : 0,
                              VatRate = product.Vat != null ? product.Vat.VatRate : decimal.Zero,
                              SurchargeRate = product.Vat != null ? product.Vat.SurchargeRate : decimal.Zero,
                              Style = styleMapper.Map(product.Style),
                              Barcode = product.Barcode,
                              HasFixedPrice = price.HasValue,
                              Price = price,
                              HasAddins = product.HasAddins,
                              CannotBeSold = false,
                              CannotBeSoldReason = string.Empty,
                              PreparationTypeId = product.PreparationTypeId.GetValueOrDefault(),
                              PreparationOrderId = product.PreparationOrderId.GetValueOrDefault(),
                              PriceListId = product.PriceListId,
                              IsSoldByWeight = product.IsSoldByWeight,
                              PrintMode = product.PrintMode,
                              SaleFormatId = product.SaleFormatId,
                              HasMoreFormats = product.HasMoreFormats,
                              SaleFormatName = product.SaleFormatName,
                              SaleFormatRatio = product.SaleFormatRatio,
                              AskForPreparationNotes = product.AskForPreparationNotes,
                              AskForAddins = product.AskForAddins,
                              IsMenu = product.IsMenu,
                              IsSubFamily = product is SubFamilyAsPricedProduct,
                              IsSubCategory = product is SubCategoryAsPricedProduct,
                              CouponCode = couponCode,
                              RequiresCouponCode = product.RequiresCouponCode,
                              IsAvailable = product.IsAvailable,
                              FamilyName = product.Family,
                              HasLotControlOnSale = product.HasLotControlOnSale,
                              AdjustIngredientsOnSale = product.AdjustIngredientsOnSale,
                              Origin = product.Origin,
                              IsSoldBySizeAndColor = product.IsSoldBySizeAndColor,
                              PriceLookUpCode = product.PriceLookUpCode,
                              Priority = product.SaleFormatPriority
                          };

            // This runs before the sellability checks, so a product without a price list can still
            // be flagged as unsellable below.
            EnsureFastFailureWhenPriceListIsNotSet(product, dto);

            // Each check returns on failure, so only the first failing reason is reported. The VAT
            // checks are reached only for saleable products.
            if (!saleable)
            {
                dto.CannotBeSold = true;
                dto.CannotBeSoldReason = Localize.Text(Res.Msg.MSG_PRODUCT_NOT_SALEABLE_AS_MAIN, product.Name);
                return dto;
            }

            // Compares with the Vat.Null object, which is a different case from the C# null
            // handled when copying the VAT fields above.
            if (product.Vat == Vat.Null)
            {
                dto.CannotBeSold = true;
                dto.CannotBeSoldReason = Localize.Text(Res.Msg.MSG_PRODUCT_WITHOUT_VAT, product.Name);
                return dto;
            }

            // A VAT that exists but is not enabled also blocks the sale, with its own message.
            if (!product.Vat.Enabled)
            {
                dto.CannotBeSold = true;
                dto.CannotBeSoldReason = Localize.Text(Res.Msg.MSG_PRODUCT_WITH_DISABLE_VAT, product.Name);
                return dto;
            }

            return dto;
        }

        /// <summary>
        /// When the product has no price list (PriceListId 0) and is not a subfamily, every prompt
        /// and format choice is switched off and a fixed price of 0 is forced. Example: a product
        /// with PriceListId 0 and price null ends up with HasFixedPrice true and Price 0.
        /// Subfamilies keep their mapped values.
        /// </summary>
        private static void EnsureFastFailureWhenPriceListIsNotSet(PricedProduct product, CALVILIO.POS.Bus.Sales.Catalogue.DTOs.ProductForSaleDTO dto)
        {
            if (product.PriceListId == 0 && !(product is SubFamilyAsPricedProduct))
            {
                dto.AskForPreparationNotes = false;
                dto.AskForAddins = false;
                dto.HasAddins = false;
                dto.HasMoreFormats = false;
                dto.HasFixedPrice = true;
                dto.Price = 0;
            }
        }
    }
}
