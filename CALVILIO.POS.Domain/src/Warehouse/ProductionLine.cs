/*
 * Represents one line of a production: either a produced product or an ingredient consumed to make
 * it, told apart only by whether owner is set. Produced lines come from Produced and carry a
 * production unit and quantity. Ingredient lines come from Consumed and point to their produced
 * line. The protected constructor validates the inputs, including that lot quantities share the
 * line's sign and that an ingredient's sign is opposite to its owner's. Cost is the absolute stock
 * quantity times the product's cost price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class ProductionLine : Entity<ProductionLine>
    {
        private readonly ProducedOrConsumedProduct product;
        /// <summary>
        /// Nullable because ingredient lines have no quantity in production units.
        /// </summary>
        private readonly decimal? quantityInProductionUnit;
        private readonly UnitOfMeasurement productionUnit;
        private readonly UnitOfMeasurement stockUnit;
        private readonly decimal quantityInStockUnit;
        private readonly decimal shrinkRate;
        /// <summary>
        /// Null for a produced line; for an ingredient, the produced line it is consumed by.
        /// </summary>
        private readonly ProductionLine owner;
        private readonly IList<QuantityByLot> quantityByLots;

        public static ProductionLine Produced(ProducedOrConsumedProduct product, UnitOfMeasurement productionUnit,
            decimal quantityInProductionUnit, UnitOfMeasurement stockUnit, decimal quantityInStockUnit, decimal shrinkRate, QuantityByLot[] quantityByLots)
        {
            // No owner, so the constructor demands a production unit and quantity.
            return new ProductionLine(product, productionUnit, quantityInProductionUnit, stockUnit, quantityInStockUnit, shrinkRate,
                quantityByLots, null);
        }

        public static ProductionLine Consumed(ProducedOrConsumedProduct product, UnitOfMeasurement stockUnit,
            decimal quantityInStockUnit, decimal shrinkRate, QuantityByLot[] quantityByLots, ProductionLine owner)
        {
            // Passes an empty production unit and a null production quantity. That is allowed only
            // because owner is set, which also makes EnsureQuantitiesAreConsistent check the sign
            // against the owner.
            return new ProductionLine(product, Maybe<UnitOfMeasurement>.Empty, null, stockUnit, quantityInStockUnit, shrinkRate,
                quantityByLots, owner);
        }

        private ProductionLine()
        {
        }

        protected ProductionLine(ProducedOrConsumedProduct product, Maybe<UnitOfMeasurement> productionUnit, decimal? quantityInProductionUnit,
            UnitOfMeasurement stockUnit, decimal quantityInStockUnit, decimal shrinkRate, QuantityByLot[] quantityByLots, ProductionLine owner)
        {
            Check.Require(product != null, "El producto no puede ser nulo.");
            Check.Require(productionUnit != null || owner != null, "Una línea de produccción debe indicar la unidad de producción");
            Check.Require(quantityInProductionUnit.HasValue || owner != null, "Una línea de produccción debe indicar cantidad");
            Check.Require(stockUnit != null, "La unidad de stock no puede ser nula");
            // Either the line and all its lots are non-negative, or the line and all its lots are
            // non-positive. For example 5 with lots 2 and 3 passes, but 5 with lots 6 and -1
            // fails. A zero line lets lots of either single sign through, and an empty lots array
            // always passes.
            Check.Require(quantityInStockUnit >= Decimal.Zero && quantityByLots.All(x => x.Quantity >= Decimal.Zero)
                          || quantityInStockUnit <= Decimal.Zero && quantityByLots.All(x => x.Quantity <= Decimal.Zero),
                "El signo de las cantidades por lote debe coincidir con el signo de la línea");

            this.product = product;
            this.quantityInProductionUnit = quantityInProductionUnit;
            this.productionUnit = productionUnit.GetValueOrCreateWith(() => null);
            this.stockUnit = stockUnit;
            this.quantityInStockUnit = CALVILIO.POS.Common.Ordering.Math.Round(quantityInStockUnit, 3);
            this.shrinkRate = shrinkRate;
            this.owner = owner;
            this.quantityByLots = quantityByLots.ToList();
            // Given the unrounded quantity passed in, not the field rounded to 3 decimals.
            EnsureQuantitiesAreConsistent(quantityInStockUnit, owner);
        }

        /// <summary>
        /// Has an effect only for ingredients. Comparing the owner's nullable quantity is false
        /// when it is null, so neither check runs in that case.
        /// </summary>
        private void EnsureQuantitiesAreConsistent(decimal quantity, ProductionLine owner)
        {
            if (!IsIngredient) return;

            // An owner producing 10 means the ingredient must be 0 or negative, e.g. -2.5. An
            // owner at -4 means the ingredient must be 0 or positive. If the owner is exactly 0,
            // both blocks run and the ingredient must be 0.
            if (owner.quantityInProductionUnit >= 0)
            {
                Check.Require((quantity <= 0), "Si el resultado tiene cantidad positiva, la cantidad del ingrediente debe ser negativa.");
            }

            if (owner.quantityInProductionUnit <= 0)
            {
                Check.Require((quantity >= 0), "Si el resultado tiene cantidad negativa, la cantidad del ingrediente debe ser positiva");
            }
        }

        public Maybe<UnitOfMeasurement> ProductionUnit
        {
            // For ingredients this returns Empty whatever was stored, so callers cannot read a
            // production unit from a consumed line.
            get { return IsIngredient ? Maybe<UnitOfMeasurement>.Empty : productionUnit; }
        }

        public decimal? QuantityInProductionUnit
        {
            get { return IsIngredient ? null : quantityInProductionUnit; }
        }

        public UnitOfMeasurement StockUnit
        {
            get { return stockUnit; }
        }

        public decimal QuantityInStockUnit
        {
            get { return quantityInStockUnit; }
        }

        public IEnumerable<QuantityByLot> QuantityByLots
        {
            get { return quantityByLots.AsEnumerable(); }
        }

        public ProducedOrConsumedProduct Product
        {
            get { return product; }
        }

        public ProductionLine Owner
        {
            get { return owner; }
        }

        public decimal ShrinkRate
        {
            get { return shrinkRate; }
        }

        private bool IsIngredient
        {
            get { return owner != null; }
        }

        /// <summary>
        /// El coste de producción es el coste del producto multiplicado por la cantidad del stock.
        /// </summary>
        public decimal TotalCostPrice
        {
            get
            {
                // The absolute value keeps ingredient costs positive despite their negative
                // quantities: -2.5 at a cost price of 4 gives 10, not -10.
                return Math.Abs(quantityInStockUnit * Product.CostPrice);
            }
        }

        public override string ToString()
        {
            // Ingredients print their stock quantity and stock unit. Produced lines print their
            // production quantity and production unit.
            return $"Línea de Producción/{Id}: {(IsIngredient ? QuantityInStockUnit : QuantityInProductionUnit)} {(IsIngredient ? stockUnit : productionUnit).Name} de {product.Name}";
        }
    }
}
