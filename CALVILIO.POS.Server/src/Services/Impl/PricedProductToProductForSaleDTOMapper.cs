/*
 * Turns a priced product into the DTO the sale screen uses, copying its catalogue, VAT, format and
 * preparation data and mapping its style through the injected style mapper. After copying, it
 * checks in order whether the product is saleable as a main item, has a VAT and has that VAT
 * enabled. The first check that fails marks the DTO as not sellable with a localized reason naming
 * the product. The DTO is returned in every case.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class PricedProductToProductForSaleDTOMapper
        : IMapper<PricedProduct, ProductForSaleDTO>
    {
        private readonly IMapper<Style, StyleDTO> styleMapper;
        public PricedProductToProductForSaleDTOMapper(IMapper<Style, StyleDTO> styleMapper)
        {
            this.styleMapper = styleMapper;
        }

        public ProductForSaleDTO Map(PricedProduct product)
        {
            // HasFixedPrice is true only when PriceAsMain has a value, and Price carries that same
            // nullable value. Missing preparation order and type ids become 0. IsSubFamily and
            // IsSubCategory come from the product's runtime type.
            ProductForSaleDTO productForSaleDTO = new ProductForSaleDTO
            {
                Id = product.Id,
                Name = product.Name,
                VatId = product.Vat.Id,
                VatRate = product.Vat.VatRate,
                SurchargeRate = product.Vat.SurchargeRate,
                Style = styleMapper.Map(product.Style),
                HasFixedPrice = product.PriceAsMain.HasValue,
                Price = product.PriceAsMain,
                CannotBeSold = false,
                CannotBeSoldReason = string.Empty,
                PriceListId = product.PriceListId,
                FamilyName = product.Family,
                Barcode = product.Barcode,
                IsSoldByWeight = product.IsSoldByWeight,
                HasMoreFormats = product.HasMoreFormats,
                HasAddins = product.HasAddins,
                PrintMode = product.PrintMode,
                IsSubFamily = product is SubFamilyAsPricedProduct,
                IsSubCategory = product is SubCategoryAsPricedProduct,
                HasLotControlOnSale = product.HasLotControlOnSale,
                RequiresCouponCode = product.RequiresCouponCode,
                AskForAddins = product.AskForAddins,
                AskForPreparationNotes = product.AskForPreparationNotes,
                PreparationOrderId = product.PreparationOrderId ?? 0,
                PreparationTypeId = product.PreparationTypeId ?? 0,
                IsAvailable = product.IsAvailable,
                IsMenu = product.IsMenu,
                Origin = product.Origin,
                AdjustIngredientsOnSale = product.AdjustIngredientsOnSale,
                SaleFormatName = product.SaleFormatName,
                SaleFormatId = product.SaleFormatId,
                SaleFormatRatio = product.SaleFormatRatio,
                IsSoldBySizeAndColor = product.IsSoldBySizeAndColor
            };

            // The checks return early, so only one reason is reported: a product that is not
            // saleable as main and also has a disabled VAT gets only the not-saleable message.
            if (!product.SaleableAsMain)
            {
                productForSaleDTO.CannotBeSold = true;
                productForSaleDTO.CannotBeSoldReason = Localize.Text(Res.Msg.MSG_PRODUCT_NOT_SALEABLE_AS_MAIN, product.Name);
                return productForSaleDTO;
            }
            // A product whose Vat equals Vat.Null is refused. Its VAT id and rates were already
            // copied from that object above.
            if (product.Vat == Vat.Null)
            {
                productForSaleDTO.CannotBeSold = true;
                productForSaleDTO.CannotBeSoldReason = Localize.Text(Res.Msg.MSG_PRODUCT_WITHOUT_VAT, product.Name);
                return productForSaleDTO;
            }
            if (!product.Vat.Enabled)
            {
                productForSaleDTO.CannotBeSold = true;
                productForSaleDTO.CannotBeSoldReason = Localize.Text(Res.Msg.MSG_PRODUCT_WITH_DISABLE_VAT, product.Name);
                return productForSaleDTO;
            }
            return productForSaleDTO;
        }
    }
}
