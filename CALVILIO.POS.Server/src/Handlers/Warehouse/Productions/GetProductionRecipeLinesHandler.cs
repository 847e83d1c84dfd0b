/*
 * Builds the proposed lines of a production from a product's recipe: one consumed line per
 * ingredient, scaled to the requested quantity and unit, plus one produced line. The produced
 * line's cost is the sum of the ingredient costs. Process resolves the product and production
 * unit, then calls the two public static builders in that order, because the produced line is
 * priced from the consumed lines. Consumed quantities come out negative and the produced quantity
 * positive. Nothing is stored here.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class GetProductionRecipeLinesHandler : AutoCommitMessageHandler<GetProductionRecipeLinesRequest>
    {
        private readonly IProductRepository productRepository;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;
        private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;

        public GetProductionRecipeLinesHandler(IProductRepository productRepository,
                                               IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper,
                                               ISystemOfMeasurementRepository systemOfMeasurementRepository)
        {
            this.productRepository = productRepository;
            this.unitMapper = unitMapper;
            this.systemOfMeasurementRepository = systemOfMeasurementRepository;
        }

        protected override AbstractMessage Process(GetProductionRecipeLinesRequest request)
        {
            Product product = productRepository.FindProductById(request.ProductId);
            // The production unit is found by first locating the measurement system that contains
            // the requested unit id, then taking the unit with that id from it.
            UnitOfMeasurement productionUnit = systemOfMeasurementRepository
                .GetSystemByUnit(request.ProductionUnit.Id)
                .GetUnit(request.ProductionUnit.Id);

            // Consumed lines must be built first, because the produced line's cost is the sum of
            // their TotalCostPrice values. The mapper's Map is passed as a delegate, so the static
            // builders need no handler instance.
            ProductionLineForEditionDTO[] consumedLines = GetConsumedLines(request.WarehouseId, request.ProductionQuantity, productionUnit, product.Recipe, unitMapper.Map);
            ProductionLineForEditionDTO producedLine = GetProducedLine(product, productionUnit, request.ProductionQuantity, consumedLines, unitMapper.Map);

            return new GetProductionRecipeLinesResponse
                   {
                       ConsumedLines = consumedLines,
                       ProducedLine = producedLine,
                   };
        }

        public static ProductionLineForEditionDTO[] GetConsumedLines(int warehouseId, decimal productionQuantity, UnitOfMeasurement productionUnit, Recipe recipe, System.Func<UnitOfMeasurement, UnitOfMeasurementDTO> mapUnit)
        {
            // Converts a production-unit amount into recipe-unit amounts. A production unit with
            // factor 2 against a recipe unit with factor 1 gives a ratio of 2, doubling every
            // ingredient amount per production unit.
            decimal ratio = productionUnit.UnitToBaseFactor / recipe.Unit.UnitToBaseFactor;

            return recipe.Select(ingredient =>
            {
                // Negated so that consumed stock is negative, then rounded to 3 decimals.
                // Producing 3 with ratio 2 and an ingredient amount of 0.25 gives -1.5; at cost
                // price 4 the line's TotalCostPrice is the absolute value, 6.
                decimal quantityInStockUnit = System.Math.Round(-productionQuantity * ratio * ingredient.TotalQuantityInSaleUnits, 3);
                decimal costPrice = ingredient.Product.GetCostPrice(warehouseId);

                // Consumed lines carry only stock-unit values, with an empty production unit and a
                // null production quantity. A ShrinkRate of 0.05 is sent as 5, which
                // SaveProductionHandler divides back by 100.
                return new ProductionLineForEditionDTO
                       {
                           Id = 0,
                           ParentIndex = null,
                           Product = new ProducedOrConsumedProductDTO
                                     {
                                         Id = ingredient.Product.Id,
                                         Name = ingredient.Product.Name,
                                         CostPrice = costPrice,
                                         HasLotControl = ingredient.Product.HasLotControl,
                                     },
                           ProductionUnit = new UnitOfMeasurementDTO(),
                           QuantityInProductionUnit = null,
                           StockUnit = mapUnit(ingredient.Product.StockUnit),
                           QuantityInStockUnit = quantityInStockUnit,
                           ShrinkPercentage = ingredient.ShrinkRate * 100,
                           TotalCostPrice = System.Math.Abs(quantityInStockUnit * costPrice),
                       };
            }).ToArray();
        }

        public static ProductionLineForEditionDTO GetProducedLine(Product product, UnitOfMeasurement productionUnit, decimal quantityInProductionUnit, ProductionLineForEditionDTO[] consumedLines, System.Func<UnitOfMeasurement, UnitOfMeasurementDTO> mapUnit)
        {
            decimal totalCostPrice = consumedLines.Sum(x => x.TotalCostPrice);
            // Stock quantity is the production quantity times the production unit's base factor; 3
            // units of factor 2 give 6.
            decimal quantityInStockUnit = quantityInProductionUnit * productionUnit.UnitToBaseFactor;
            // The unit cost is rounded to 5 places first and the total is rebuilt from it, so
            // total and unit price agree: a total of 10 over quantity 3 gives 3.33333 and 9.99999.
            // Here Math is the Ordering alias, not System.Math. A zero quantity makes the decimal
            // division throw DivideByZeroException.
            totalCostPrice = Math.Round(Math.Round(totalCostPrice / quantityInStockUnit, 5) * quantityInStockUnit, 5);
            return new ProductionLineForEditionDTO
                   {
                       Id = 0,
                       Product = new ProducedOrConsumedProductDTO
                                 {
                                     Id = product.Id,
                                     Name = product.Name,
                                     CostPrice = totalCostPrice / quantityInStockUnit,
                                     HasLotControl = product.HasLotControl,
                                 },
                       ParentIndex = null,
                       ShrinkPercentage = 0,
                       ProductionUnit = mapUnit(productionUnit),
                       QuantityInProductionUnit = quantityInProductionUnit,
                       StockUnit = mapUnit(product.StockUnit),
                       QuantityInStockUnit = quantityInStockUnit,
                       TotalCostPrice = totalCostPrice,
                   };
        }
    }
}
