/*
 * Reads product prices as ProductPriceForEditionDTO arrays, selected by family and category ids or
 * by sale format ids, and writes them back with SetPrices. CopyPrices and ChangePrices each have
 * two overloads, one on price DTOs and one on margin DTOs, and each returns the resulting array.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Services
{
	public interface IProductPriceService
	{
        ProductPriceForEditionDTO[] GetProductsPricesByFamilyAndCategoryIds(int[] familyIds, int[] categoryIds);
		ProductPriceForEditionDTO[] GetProductsPricesBySaleFormatIds(int[] saleformatIds);

		void SetPrices(IEnumerable<ProductPriceForEditionDTO> productPrices);

        ProductPriceForEditionDTO[] CopyPrices(ProductPriceForEditionDTO[] prices, CopyPricesParamsDTO @params);
		ProductPriceForEditionDTO[] ChangePrices(ProductPriceForEditionDTO[] productPrices, ChangePricesParamsDTO @params);

		ProductMarginForEditionDTO[] CopyPrices(ProductMarginForEditionDTO[] margins, SaleFormatRole? role = null);
		ProductMarginForEditionDTO[] ChangePrices(ProductMarginForEditionDTO[] margins, ChangePricesByMarginsParamsDTO @params);
	}
}
