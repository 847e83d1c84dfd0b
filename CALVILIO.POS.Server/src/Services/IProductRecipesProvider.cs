/*
 * Recipe queries by sale format: recipe details for given sale format ids, ids of sale formats
 * with a recipe from those given, and all products with a recipe.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Server.Services
{
	public interface IProductRecipesProvider
	{
		RecipeDetailsDTO[] GetProductRecipes(int[] saleFormatIds);
		int[] GetSaleFormatsIdsWithRecipe(int[] saleFormatIds);
		ProductWithRecipeDTO[] GetProductsWithRecipe();
	}
}
