/*
 * Works out product cost prices, reading stored values except for auto-recipe products, whose cost
 * is summed recursively from their ingredients. When an ingredient's cost changes, its parent
 * recipe products are found and given this calculator to update their own cost.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class CostPriceCalculator : ICostPriceCalculator 
    {
        private readonly IProductRepository repository;

        public CostPriceCalculator(IProductRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Returns the stored cost, or 0 when the lookup yields no product.
        /// </summary>
        public decimal GetPrecomputedCostPrice(int productId)
        {
            return this.repository.FindById(productId).ToMaybe().Convert(x => x.CostPrice).GetValueOr(0);
        }

        public decimal GetUpdatedCostPrice(Product product)
        {
            Check.Require(product != null);

            if (product.Origin != ProductOrigin.RecipeAuto)
            {
                return product.CostPrice;
            }

            // Recurses through nested recipes. For example, 2 units at 1.50 plus 0.5 at 4.00 gives
            // 5.00, and an empty recipe gives 0.
            return product.Recipe.Sum(x => x.QuantityInSaleUnits * GetUpdatedCostPrice(x.Product));
        }

        public void SpreadChangesAfterCostPriceHasBeenUpdated(int productId)
        {
            var affectedProducts = this.repository.FindParentsByIngredient(productId);
            foreach(var p in affectedProducts)
            {
                // Each parent found must be an auto-recipe product.
                Check.Ensure(p.Origin == ProductOrigin.RecipeAuto, "Se supone que debería haber encontrado sólo productos con escandallo");
                p.UpdateCostPrice(0, this);
            }
        }
    }
}
