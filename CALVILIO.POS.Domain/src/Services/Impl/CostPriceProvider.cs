/*
 * Looks up a product or sale format by id and returns a cost price computed by that entity, or
 * zero when no entity comes back. Each public method follows the same chain. It fetches the entity
 * from a repository, wraps the result with ToMaybe, converts it through the entity's own cost
 * calculation and defaults to decimal.Zero. Callers therefore cannot tell a missing entity from
 * one whose cost really is zero. The static Null instance answers every call with zero and uses no
 * repository.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class CostPriceProvider : ICostPriceProvider
    {
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IProductRepository productRepository;
        private readonly IMovementDAO movementDAO;

        public CostPriceProvider(ISaleFormatRepository saleFormatRepository, IProductRepository productRepository, IMovementDAO movementDAO)
        {
            this.saleFormatRepository = saleFormatRepository;
            this.productRepository = productRepository;
            this.movementDAO = movementDAO;
        }

        /// <summary>
        /// The product's cost is scoped to a warehouse. It is given null for removed ingredients,
        /// whereas the sale-format variant passes the caller's array through.
        /// </summary>
        public decimal GetPrecomputedCostPriceByProductId(int warehouseId, int productId)
        {
            return productRepository.FindById(productId).ToMaybe()
                .Convert(x => x.GetCostPrice(warehouseId, null))
                .GetValueOr(decimal.Zero);
        }

        /// <summary>
        /// Returns the product's stored AvgCostPrice as is. Unlike the weighted variant, nothing is
        /// computed from movements here.
        /// </summary>
        public decimal GetPrecomputedAvgCostPriceByProductId(int productId)
        {
            return productRepository.FindById(productId).ToMaybe()
                .Convert(x => x.AvgCostPrice)
                .GetValueOr(decimal.Zero);
        }

        /// <summary>
        /// The product computes its weighted average from movement data. This is the only place the
        /// movementDAO dependency is used.
        /// </summary>
        public decimal GetPrecomputedWeightedAvgCostPrice(int productId)
        {
            return productRepository.FindById(productId).ToMaybe()
                .Convert(x => x.GetWeightedAvgCostPrice(movementDAO))
                .GetValueOr(decimal.Zero);
        }

        /// <summary>
        /// The removed ingredients are handed to the sale format's own cost calculation together
        /// with the warehouse id.
        /// </summary>
        public decimal GetPrecomputedCostPriceBySaleFormatId(int warehouseId, int saleFormatId, RemovedIngredient[] removedIngredients)
        {
            return saleFormatRepository.FindById(saleFormatId).ToMaybe()
                .Convert(x => x.GetCostPrice(warehouseId, removedIngredients))
                .GetValueOr(decimal.Zero);
        }

        /// <summary>
        /// For callers that need an ICostPriceProvider but have no cost data to look up. Every
        /// method on it returns zero.
        /// </summary>
        public static ICostPriceProvider Null = new NullCostPriceProvider();

        private class NullCostPriceProvider : ICostPriceProvider
        {
            public decimal GetPrecomputedCostPriceBySaleFormatId(int warehouseId, int productId, RemovedIngredient[] removedIngredients)
            {
                return decimal.Zero;
            }

            public decimal GetPrecomputedCostPriceByProductId(int warehouseId, int productId)
            {
                return decimal.Zero;
            }

            public decimal GetPrecomputedAvgCostPriceByProductId(int productId)
            {
                return decimal.Zero;
            }

            public decimal GetPrecomputedWeightedAvgCostPrice(int productId)
            {
                return decimal.Zero;
            }
        }
    }
}
