/*
 * Turns sale format ids into recipe data for the kitchen display: each id is looked up in the sale
 * format repository, and only sale formats whose product origin is RecipeAuto or RecipeManual are
 * kept. GetProductRecipes maps those into detailed DTOs, taking each image id from the data sheet
 * provider, while GetSaleFormatsIdsWithRecipe applies the same filter but returns only the ids.
 * GetProductsWithRecipe works apart from both, reading its records from the product loader. The
 * only shared state is the three dependencies set once in the constructor.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductRecipesProvider : IProductRecipesProvider
    {
        private readonly ISaleFormatRepository repository;
        private readonly IProductLoader productLoader;
        private readonly IProductDataSheetProvider productDataSheetProvider;

        public ProductRecipesProvider(ISaleFormatRepository repository, IProductLoader productLoader, IProductDataSheetProvider productDataSheetProvider)
        {
            this.repository = repository;
            this.productLoader = productLoader;
            this.productDataSheetProvider = productDataSheetProvider;
        }

        /// <summary>
        /// Each ingredient quantity is multiplied by the sale format's Ratio, and the shrink rate
        /// is turned into a percentage. For example, 0.5 sale units with a ratio of 2 gives a
        /// quantity of 1, and a shrink rate of 0.05 gives 5.
        /// </summary>
        public RecipeDetailsDTO[] GetProductRecipes(int[] saleFormatIds)
        {
            // Unknown ids are dropped silently and only preparations and kits are returned, so the
            // result can be shorter than the input and is in input order.
            return saleFormatIds
                .Select(id => repository.FindById(id))
                .Where(x => x != null)
                .Where(x => x.Product.Origin.IsIn(
                    global::CALVILIO.POS.Common.Ordering.ProductOrigin.RecipeAuto,
                    global::CALVILIO.POS.Common.Ordering.ProductOrigin.RecipeManual))
                .Select(x => new RecipeDetailsDTO
                {
                    ProductId = x.Product.Id,
                    ProductName = x.Name,
                    Notes = x.Product.Recipe.Notes,
                    ImageId = GetImageId(x.Product.Id),
                    PreparationType = x.Product.PreparationType.Name,
                    PreparationOrder = x.Product.PreparationOrder.Name,
                    PreparationTimeInMinutes = x.PreparationTimeInMinutes,
                    Items = x.Product.Recipe.Select(i => new RecipeItemDetailsDTO
                    {
                        ProductId = i.Product.Id,
                        ProductName = i.Product.Name,
                        Quantity = i.QuantityInSaleUnits * x.Ratio,
                        UnitName = i.Product.StockUnit.Name,
                        ShrinkPercentage = i.ShrinkRate * 100
                    }).ToArray()
                })
                .ToArray();
        }

        private Guid GetImageId(int productId)
        {
            // Each recipe costs one data sheet lookup in addition to its repository lookup.
            return productDataSheetProvider.GetDataSheet(productId).ImageId;
        }

        public int[] GetSaleFormatsIdsWithRecipe(int[] saleFormatIds)
        {
            // Uses the same filter as GetProductRecipes, so it returns the ids for which that
            // method yields details.
            return saleFormatIds
                .Select(id => repository.FindById(id))
                .Where(x => x != null)
                .Where(x => x.Product.Origin.IsIn(
                    global::CALVILIO.POS.Common.Ordering.ProductOrigin.RecipeAuto,
                    global::CALVILIO.POS.Common.Ordering.ProductOrigin.RecipeManual))
                .Select(x => x.Id)
                .ToArray();
        }

        public ProductWithRecipeDTO[] GetProductsWithRecipe()
        {
            // Unlike the methods above, this does not go through the sale format repository or the
            // data sheet provider. The sale format id is taken from each record's base sale
            // format, and its image id comes with the record.
            return productLoader.FindAllRecipes(false)
                .Select(x => new ProductWithRecipeDTO
                {
                    Id = x.Id,
                    Name = x.Name,
                    SaleFormatId = x.BaseSaleFormatId,
                    PreparationOrder = x.PreparationOrderName,
                    PreparationType = x.PreparationTypeName,
                    PreparationTimeInMinutes = x.PreparationTimeInMinutes,
                    ImageId = x.ImageId
                })
                .ToArray();
        }

    }
}
