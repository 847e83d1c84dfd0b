/*
 * Reads and edits the prices of products' sale formats across price lists. The two query methods
 * run raw SQL in the current unit-of-work session and map the rows through ProductPriceTransformer
 * into editing DTOs. CopyPrices and ChangePrices then change those DTOs in memory and return the
 * same arrays, without touching the database. SetPrices is the one step that writes: it pushes the
 * edited DTO prices back into the price-list entities. The margin overloads do the same kind of
 * editing on margin DTOs, deriving new prices from reference cost and reference price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NHibernate.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.SystemManagement;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductPriceService : IProductPriceService
    {
        /// <summary>
        /// Used by SetPrices to load every price list, so each DTO price can be matched to its
        /// entity by id.
        /// </summary>
        private readonly IPriceListRepository priceListRepository;
        /// <summary>
        /// Supplies the current cost price for each sale format, which SetPrices passes along with
        /// every price it sets.
        /// </summary>
        private readonly IStockService stockService;

        public ProductPriceService(IPriceListRepository priceListRepository, IStockService stockService)
        {
            this.priceListRepository = priceListRepository;
            this.stockService = stockService;
        }

        /// <summary>
        /// Empty family or category arrays return at once, which also keeps an empty "in ()" list
        /// out of the SQL.
        /// </summary>
        public ProductPriceForEditionDTO[] GetProductsPricesByFamilyAndCategoryIds(int[] familyIds, int[] categoryIds)
        {
            if (!familyIds.Any() || !categoryIds.Any()) {
                return Array.Empty<ProductPriceForEditionDTO>();
            }

            // Invariant culture keeps each id as plain digits, so the lists read like "3,7,12"
            // whatever the server locale.
            var strFamilyIds = string.Join(",", familyIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
            var strCategoryIds = string.Join(",", categoryIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());

            // The Prices CTE cross joins every live price list with every live sale format and
            // left joins the stored prices. Every sale format therefore gets one row per price
            // list even when no price is stored, and its price and VAT columns are then null. In
            // the filter, family id 0 selects products without a family, and category 0 adds
            // products whose CategorySummary is empty.
            var sql = @"
with Prices as (
	select 	
	sf.Id as SaleFormatId,
	sfp.Addin as AddinPrice,
	sfp.Main as MainPrice,
	sfp.MenuItem as MenuItemPrice,	
	pl.Id as PriceListId,
	pl.Name as PriceListName,
	pl.TicketType as PriceListTicketType,
		v.Id as VatId,
		v.Name as VatName,
		v.VatRate as VatRate,
		v.SurchargeRate as VatSurchageRate,
		v.Enabled as VatEnabled		
	from 
		PriceList pl
		cross join SaleFormat sf
		left outer join SaleFormatPrice sfp 
		on pl.Id = sfp.PriceListId and sf.Id = sfp.SaleFormatId
		left outer join Vat v on v.Id = sfp.SpecificVatId
	where 
		pl.DeletionDate is null and
		sf.DeletionDate is null 
)
select
	sf.Name as SaleFormatName,
	f.Name as Family,
	p.CategorySummary as CategorySummary,
	pr.*
from 
	Product p
	inner join SaleFormat sf on sf.ProductId = p.Id
	left outer join Family f on f.Id = p.FamilyId and f.DeletionDate is null
	left outer join Prices pr on pr.SaleFormatId = sf.Id
where
	p.DeletionDate is null and
	sf.DeletionDate is null and
	(sf.SaleableAsAddin = 1 or sf.SaleableAsMain = 1) and
	(isnull(p.FamilyId, 0) in ({0}) and
					 p.Id in (
						select pc.ProductId from ProductCategory pc where pc.CategoryId in ({1})
						union all
						select Id from Product where 0 in ({1}) and CategorySummary = ''))"
                .F(strFamilyIds, strCategoryIds);

            return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetResultTransformer(new ProductPriceTransformer())
                .List<ProductPriceForEditionDTO>()
                .ToArray();
        }

        /// <summary>
        /// Same row shape as the family and category query, but it selects sale formats directly by
        /// id. Only formats saleable as main or as addin are returned.
        /// </summary>
        public ProductPriceForEditionDTO[] GetProductsPricesBySaleFormatIds(int[] saleformatIds)
        {
            if (!saleformatIds.Any()) {
                return new ProductPriceForEditionDTO[0];
            }

            var strSaleformatIds = saleformatIds.Length == 0 ? "-1" : string.Join(",", saleformatIds.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());

            var sql = @"
				with Prices as (
	select 	
	sf.Id as SaleFormatId,
	sfp.Addin as AddinPrice,
	sfp.Main as MainPrice,
	sfp.MenuItem as MenuItemPrice,	
	pl.Id as PriceListId,
	pl.Name as PriceListName,
	pl.TicketType as PriceListTicketType,
		v.Id as VatId,
		v.Name as VatName,
		v.VatRate,
		v.SurchargeRate as VatSurchageRate,
		v.Enabled as VatEnabled
	from 
		PriceList pl
		cross join SaleFormat sf
		left outer join SaleFormatPrice sfp 
		on pl.Id = sfp.PriceListId and sf.Id = sfp.SaleFormatId
		left outer join Vat v on v.Id = sfp.SpecificVatId
	where 
		pl.DeletionDate is null and
		sf.DeletionDate is null
)
select
	sf.Name as SaleFormatName,
	f.Name as Family,
	p.CategorySummary as CategorySummary,
	pr.*
from 
	Product p
	inner join SaleFormat sf on sf.ProductId = p.Id
	left outer join Family f on f.Id = p.FamilyId and f.DeletionDate is null
	left outer join Prices pr on pr.SaleFormatId = sf.Id
				where
					p.DeletionDate is null and
					sf.DeletionDate is null and
					(sf.Id in ({0})) and (sf.SaleableAsAddin = 1 or sf.SaleableAsMain = 1)
				"
                .F(strSaleformatIds);

            return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetResultTransformer(new ProductPriceTransformer())
                .List<ProductPriceForEditionDTO>()
                .ToArray();
        }

        /// <summary>
        /// Keeps formats saleable as main or as addin, then orders them by family name and by id
        /// within a family.
        /// </summary>
        public static SaleFormat[] GetSaleableSaleFormats(IEnumerable<SaleFormat> saleFormats)
        {
            return saleFormats.Where(x => x.SaleableAsMain || x.SaleableAsAddin).OrderBy(x => x.Product.Family.Name).ThenBy(x => x.Id).ToArray();
        }

        /// <summary>
        /// Loads the price lists once, and the costs once for every sale format id, before the
        /// loops. Each price then needs only in-memory lookups instead of one query per row.
        /// </summary>
        public void SetPrices(IEnumerable<ProductPriceForEditionDTO> productPrices)
        {
            var priceLists = priceListRepository.FindAll();

            var costs = stockService.GetSaleFormatCostPrices(productPrices.Select(x => x.SaleFormatId).ToArray()).ToArray();
            foreach (var productPrice in productPrices) {
                foreach (var price in productPrice.Prices) {
                    var priceId = price.PriceListId;

                    var priceList = priceLists.FirstOrDefault(p => p.Id == priceId);
                    var cost = costs.FirstOrDefault(x => x.SaleFormatId == productPrice.SaleFormatId);
                    // A sale format with no cost entry is priced against a zero cost.
                    decimal costPrice = cost == null ? decimal.Zero : cost.CostPrice;

                    // Passes the VAT id the price list already holds for this sale format, so the
                    // edited prices keep their current VAT.
                    priceList.SetPrice(productPrice.SaleFormatId, costPrice, new Prices(price.MainPrice, price.AddinPrice, price.MenuItemPrice), priceList.GetVatId(productPrice.SaleFormatId), ReferenceCostPriceUpdateMode.OnPriceChanged);
                }
            }
        }

        /// <summary>
        /// Price lists are matched by name, not by id. A product that lacks either the source list
        /// or the target list is left as it is. The DTOs are changed in place, and the same array
        /// is returned.
        /// </summary>
        public ProductPriceForEditionDTO[] CopyPrices(ProductPriceForEditionDTO[] prices, CopyPricesParamsDTO @params)
        {
            prices.Each(product =>
            {
                var to = product.Prices.FirstOrDefault(x => x.PriceListName == @params.ToPriceList);

                if (to == null)
                {
                    return;
                }

                var from = product.Prices.FirstOrDefault(x => x.PriceListName == @params.FromPriceList);

                if (from == null)
                {
                    return;
                }

                // With Mode All, all three prices are copied. With Mode MainPrice, the target only
                // gets the source's main price, even if that value is null.
                if (@params.Mode == ProductRoleToModify.All || @params.Mode == ProductRoleToModify.MainPrice)
                {
                    to.MainPrice = from.MainPrice;
                }

                if (@params.Mode == ProductRoleToModify.All || @params.Mode == ProductRoleToModify.AddinPrice)
                {
                    to.AddinPrice = from.AddinPrice;
                }

                if (@params.Mode == ProductRoleToModify.All || @params.Mode == ProductRoleToModify.MenuItemPrice)
                {
                    to.MenuItemPrice = from.MenuItemPrice;
                }
            });

            return prices;
        }

        /// <summary>
        /// Builds one modifier and applies it to each chosen role on the named price list. With
        /// All, each of the three roles is changed exactly once.
        /// </summary>
        public ProductPriceForEditionDTO[] ChangePrices(ProductPriceForEditionDTO[] productPrices, ChangePricesParamsDTO @params)
        {
            var target = @params.Mode;
            var priceListName = @params.PriceList;
            var modifier = BuildPriceModifier(@params);

            if (target == ProductRoleToModify.MainPrice || target == ProductRoleToModify.All)
            {
                ChangeMainPrice(productPrices, priceListName, modifier);
            }

            if (target == ProductRoleToModify.AddinPrice || target == ProductRoleToModify.All)
            {
                ChangeAddinPrice(productPrices, priceListName, modifier);
            }

            if (target == ProductRoleToModify.MenuItemPrice || target == ProductRoleToModify.All)
            {
                ChangeMenuItemPrice(productPrices, priceListName, modifier);
            }

            return productPrices;
        }

        /// <summary>
        /// Only prices that already have a value are changed, so a null main price stays null and
        /// is never turned into a number.
        /// </summary>
        private static void ChangeMainPrice(ProductPriceForEditionDTO[] productPrices, string priceListName, ChangePrice modifier)
        {
            productPrices.SelectMany(x => x.Prices).Where(x => x.PriceListName == priceListName && x.MainPrice.HasValue).Each(x =>
            {
                x.MainPrice = modifier.ApplyTo(x.MainPrice.Value);
            });
        }

        private static void ChangeAddinPrice(ProductPriceForEditionDTO[] productPrices, string priceListName, ChangePrice modifier)
        {
            productPrices.SelectMany(x => x.Prices).Where(x => x.PriceListName == priceListName && x.AddinPrice.HasValue).Each(x =>
            {
                x.AddinPrice = modifier.ApplyTo(x.AddinPrice.Value);
            });
        }

        private static void ChangeMenuItemPrice(ProductPriceForEditionDTO[] productPrices, string priceListName, ChangePrice modifier)
        {
            productPrices.SelectMany(x => x.Prices).Where(x => x.PriceListName == priceListName && x.MenuItemPrice.HasValue).Each(x =>
            {
                x.MenuItemPrice = modifier.ApplyTo(x.MenuItemPrice.Value);
            });
        }

        /// <summary>
        /// A null RoundFactor falls back to ChangePrice.DEFAULT_ROUND_FACTOR. Any type other than
        /// Percentage is treated as a fixed amount.
        /// </summary>
        private ChangePrice BuildPriceModifier(ChangePricesParamsDTO @params)
        {
            var roundFactor = @params.RoundFactor ?? ChangePrice.DEFAULT_ROUND_FACTOR;

            if (@params.Type == PriceModificationType.Percentage)
            {
                return ChangePrice.ByPercentage(@params.Amount, roundFactor);
            }

            return ChangePrice.ByAmount(@params.Amount, roundFactor);
        }

        /// <summary>
        /// With no role given, the method runs for every SaleFormatRole value, so main, addin and
        /// menu item prices are all filled.
        /// </summary>
        public ProductMarginForEditionDTO[] CopyPrices(ProductMarginForEditionDTO[] margins, SaleFormatRole? role = null)
        {
            if (role.HasValue)
            {
                CopyReferencePrice(margins, role.Value);
            }
            else
            {
                ((SaleFormatRole[])Enum.GetValues(typeof(SaleFormatRole))).Cast<SaleFormatRole>().Each(x =>
                {
                    CopyReferencePrice(margins, x);
                });
            }

            return margins;
        }

        /// <summary>
        /// Copies a reference price into a new price only where the new price is still null. New
        /// prices already set by the user are kept.
        /// </summary>
        private void CopyReferencePrice(ProductMarginForEditionDTO[] margins, SaleFormatRole saleFormat)
        {
            if (saleFormat == SaleFormatRole.Main)
            {
                margins.Where(x => !x.NewMainPrice.HasValue).Each(x => x.NewMainPrice = x.ReferenceMainPrice);
            }

            if (saleFormat == SaleFormatRole.Addin)
            {
                margins.Where(x => !x.NewAddinPrice.HasValue).Each(x => x.NewAddinPrice = x.ReferenceAddinPrice);
            }

            if (saleFormat == SaleFormatRole.MenuItem)
            {
                margins.Where(x => !x.NewMenuItemPrice.HasValue).Each(x => x.NewMenuItemPrice = x.ReferenceMenuItemPrice);
            }
        }

        /// <summary>
        /// FixedMargin drops rows with zero reference cost before the loop, because the margin
        /// formula divides by that cost.
        /// </summary>
        public ProductMarginForEditionDTO[] ChangePrices(ProductMarginForEditionDTO[] margins, ChangePricesByMarginsParamsDTO @params)
        {
            var marginsToApply = margins.AsEnumerable();

            if (@params.Type == ProductMarginModificationType.FixedMargin)
            {
                marginsToApply = marginsToApply.Where(x => x.ReferenceCostPrice != decimal.Zero);
            }

            foreach (var marginDTO in marginsToApply)
            {
                // Only the role named in the params is changed, and only when its reference price
                // exists. The change is computed from reference values and then applied to
                // NewCostPrice.
                if (marginDTO.ReferenceMainPrice.HasValue && @params.Role == SaleFormatRole.Main)
                {
                    var change = GetChangeToApply(@params, marginDTO.ReferenceCostPrice, marginDTO.ReferenceMainPrice.Value);
                    marginDTO.NewMainPrice = change.ApplyTo(marginDTO.NewCostPrice);
                }

                if (marginDTO.ReferenceAddinPrice.HasValue && @params.Role == SaleFormatRole.Addin)
                {
                    var change = GetChangeToApply(@params, marginDTO.ReferenceCostPrice, marginDTO.ReferenceAddinPrice.Value);
                    marginDTO.NewAddinPrice = change.ApplyTo(marginDTO.NewCostPrice);
                }

                if (marginDTO.ReferenceMenuItemPrice.HasValue && @params.Role == SaleFormatRole.MenuItem)
                {
                    var change = GetChangeToApply(@params, marginDTO.ReferenceCostPrice, marginDTO.ReferenceMenuItemPrice.Value);
                    marginDTO.NewMenuItemPrice = change.ApplyTo(marginDTO.NewCostPrice);
                }
            }

            return margins;
        }

        /// <summary>
        /// For FixedMargin, the percentage is the markup of the reference price over the reference
        /// cost. For example, with cost 4 and price 6, (6 / 4 - 1) * 100 gives 50. That percentage
        /// is then applied to the new cost.
        /// </summary>
        private static ChangePrice GetChangeToApply(ChangePricesByMarginsParamsDTO @params, decimal referenceCostPrice, decimal referencePrice)
        {
            // Returns a zero-percent change for a zero cost under FixedMargin, which avoids
            // dividing by zero. This case uses the default round factor, not the requested one.
            if (referenceCostPrice == decimal.Zero && @params.Type == ProductMarginModificationType.FixedMargin)
            {
                return ChangePrice.ByPercentage(decimal.Zero, ChangePrice.DEFAULT_ROUND_FACTOR);
            }

            var roundFactor = @params.RoundFactor ?? ChangePrice.DEFAULT_ROUND_FACTOR;

            if (@params.Type == ProductMarginModificationType.FixedMargin)
            {
                return ChangePrice.ByPercentage((referencePrice / referenceCostPrice - 1) * 100, roundFactor);
            }
            
            // Any type other than FixedMargin applies the caller's own Percentage, whatever the
            // reference values are.
            return ChangePrice.ByPercentage(@params.Percentage, roundFactor);
        }
    }
}
