/*
 * Applies bulk price edits to DTO arrays in place and returns the same arrays. Price-list edits
 * either copy one list's prices into another, or scale every filled price on one list through a
 * ChangePrice modifier built from the request, for each role the mode selects. Margin edits either
 * fill empty new prices from reference prices, or compute new prices from the new cost price. That
 * computation uses either a fixed percentage or the margin between reference price and reference
 * cost.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.SystemManagement;
using CALVILIO.Common.Extensions;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductPriceModificationService : IProductPriceModificationService
    {
        /// <summary>
        /// A product is skipped unless both the target and source price lists exist on it; the
        /// first entry with each name is used. Mode All copies all three roles, and a single-role
        /// mode copies just that one.
        /// </summary>
        public ProductPriceForEditionDTO[] CopyPrices(ProductPriceForEditionDTO[] prices, CopyPricesParamsDTO @params)
        {
            prices.Each(product =>
            {
                var toPrice = product.Prices.FirstOrDefault(x => x.PriceListName == @params.ToPriceList);
                if (toPrice == null) return;

                var fromPrice = product.Prices.FirstOrDefault(x => x.PriceListName == @params.FromPriceList);
                if (fromPrice == null) return;

                if (@params.Mode == ProductRoleToModify.All || @params.Mode == ProductRoleToModify.MainPrice)
                    toPrice.MainPrice = fromPrice.MainPrice;

                if (@params.Mode == ProductRoleToModify.All || @params.Mode == ProductRoleToModify.AddinPrice)
                    toPrice.AddinPrice = fromPrice.AddinPrice;

                if (@params.Mode == ProductRoleToModify.All || @params.Mode == ProductRoleToModify.MenuItemPrice)
                    toPrice.MenuItemPrice = fromPrice.MenuItemPrice;
            });

            return prices;
        }

        public ProductPriceForEditionDTO[] ChangePrices(ProductPriceForEditionDTO[] productPrices, ChangePricesParamsDTO @params)
        {
            var mode = @params.Mode;
            var priceListName = @params.PriceList;
            // One modifier is built and reused for every role and product, so all changed prices
            // get the same amount or percentage and the same rounding.
            var modifier = BuildPriceModifier(@params);

            DoChangePrices(mode, productPrices, priceListName, modifier,
                ProductRoleToModify.MainPrice, x => x.MainPrice, (x, v) => x.MainPrice = v);

            DoChangePrices(mode, productPrices, priceListName, modifier,
                ProductRoleToModify.AddinPrice, x => x.AddinPrice, (x, v) => x.AddinPrice = v);

            DoChangePrices(mode, productPrices, priceListName, modifier,
                ProductRoleToModify.MenuItemPrice, x => x.MenuItemPrice, (x, v) => x.MenuItemPrice = v);

            return productPrices;
        }

        /// <summary>
        /// Changes a role only when the mode matches it or is All; prices of other lists, and
        /// entries whose value for this role is null, are left untouched.
        /// </summary>
        private void DoChangePrices(ProductRoleToModify mode, ProductPriceForEditionDTO[] productPrices, string priceListName,
            ChangePrice modifier, ProductRoleToModify role, 
            Func<ProductPriceDTO, decimal?> price, Action<ProductPriceDTO, decimal?> setPrice)
        {
            if(mode == role || mode == ProductRoleToModify.All)
            {
                productPrices
                    .SelectMany(x => x.Prices)
                    .Where(x => x.PriceListName == priceListName && price(x).HasValue)
                    .Each(x => setPrice(x, modifier.ApplyTo(price(x).Value)));
            }
        }

        private ChangePrice BuildPriceModifier(ChangePricesParamsDTO @params)
        {
            // A missing round factor falls back to the ChangePrice default; Coin applies the
            // amount as a fixed amount, and every other type applies it as a percentage.
            var roundFactor = @params.RoundFactor ?? ChangePrice.DEFAULT_ROUND_FACTOR;
            return @params.Type == PriceModificationType.Coin ?
                ChangePrice.ByAmount(@params.Amount, roundFactor) :
                ChangePrice.ByPercentage(@params.Amount, roundFactor);
        }


        /// <summary>
        /// With a role, only that role's empty new prices get filled; without one,
        /// CopyReferencePrice runs for every SaleFormatRole value, and values other than Main,
        /// Addin and MenuItem change nothing there.
        /// </summary>
        public ProductMarginForEditionDTO[] CopyPrices(ProductMarginForEditionDTO[] margins,
            SaleFormatRole? role = null)
        {
            if (role != null)
            {
                CopyReferencePrice(margins, role.Value);
            }
            else
            {
                // para que calcule los precios de todas las roles seleccionadas
                typeof(SaleFormatRole)
                    .GetEnumValues()
                    .Cast<SaleFormatRole>()
                    .Each(x => CopyReferencePrice(margins, x));
            }

            return margins;
        }

        /// <summary>
        /// Only new prices that are still null take the reference price, so values already entered
        /// are kept.
        /// </summary>
        private void CopyReferencePrice(ProductMarginForEditionDTO[] margins, SaleFormatRole saleFormat)
        {
            if (saleFormat == SaleFormatRole.Main)
            {
                margins.Where(x => !x.NewMainPrice.HasValue)
                    .Each(x => x.NewMainPrice = x.ReferenceMainPrice);
            }
            if (saleFormat == SaleFormatRole.Addin)
            {
                margins.Where(x => !x.NewAddinPrice.HasValue)
                    .Each(x => x.NewAddinPrice = x.ReferenceAddinPrice);
            }
            if (saleFormat == SaleFormatRole.MenuItem)
            {
                margins.Where(x => !x.NewMenuItemPrice.HasValue)
                    .Each(x => x.NewMenuItemPrice = x.ReferenceMenuItemPrice);
            }
        }

        /// <summary>
        /// Only the role named in the parameters is recomputed, and only when its reference price
        /// is set. The change is derived from reference cost and reference price but applied to
        /// NewCostPrice. For example, with reference cost 10, reference main price 15 and
        /// LastMargin, GetChangeToApply gives ByPercentage(50), which is then applied to the new
        /// cost.
        /// </summary>
        public ProductMarginForEditionDTO[] ChangePrices(ProductMarginForEditionDTO[] margins, ChangePricesByMarginsParamsDTO @params)
        {
            var list = margins.AsEnumerable();

            if (@params.Type == ProductMarginModificationType.LastMargin)
                list = list.Where(x => x.ReferenceCostPrice != 0); // no se pueden calcular márgenes de productos sin precio

            foreach (var dto in list)
            {
                if (dto.ReferenceMainPrice != null && @params.Role == SaleFormatRole.Main)
                {
                    var changeToApply = GetChangeToApply(@params, dto.ReferenceCostPrice, dto.ReferenceMainPrice.Value);
                    dto.NewMainPrice = changeToApply.ApplyTo(dto.NewCostPrice);
                }
                if (dto.ReferenceAddinPrice != null && @params.Role == SaleFormatRole.Addin)
                {
                    var changeToApply = GetChangeToApply(@params, dto.ReferenceCostPrice, dto.ReferenceAddinPrice.Value);
                    dto.NewAddinPrice = changeToApply.ApplyTo(dto.NewCostPrice);
                }
                if (dto.ReferenceMenuItemPrice != null && @params.Role == SaleFormatRole.MenuItem )
                {
                    var changeToApply = GetChangeToApply(@params, dto.ReferenceCostPrice, dto.ReferenceMenuItemPrice.Value);
                    dto.NewMenuItemPrice = changeToApply.ApplyTo(dto.NewCostPrice);
                }
            }

            return margins;
        }

        // metodo para obtener y calcular el tipo y cantidad de cambio de precio
        // resuelve el problema de margenes calculados a partir de productos con precio de coste 0
        private static ChangePrice GetChangeToApply(ChangePricesByMarginsParamsDTO @params, decimal referenceCostPrice, decimal referencePrice)
        {
            // ChangePrices already drops zero-cost items for LastMargin, so when called from there
            // this branch only keeps the formula below from dividing by zero; it returns a zero
            // percentage change instead.
            if (referenceCostPrice == 0 && @params.Type == ProductMarginModificationType.LastMargin)
            {
                // no se puede de una subida sobre un margen respecto al precio de coste 0, si se quiere modificar se tiene que cambiar a por porcentaje
                return ChangePrice.ByPercentage(0, ChangePrice.DEFAULT_ROUND_FACTOR);
            }

            var roundFactor = @params.RoundFactor ?? ChangePrice.DEFAULT_ROUND_FACTOR;
            // FixedMargin uses the requested percentage directly with no division, so a zero cost
            // causes no problem there.
            return @params.Type == ProductMarginModificationType.FixedMargin ?
                ChangePrice.ByPercentage(@params.Percentage, roundFactor) :
                ChangePrice.ByPercentage((referencePrice / referenceCostPrice - 1) * 100, roundFactor);
        }
    }
}
