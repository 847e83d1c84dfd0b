/*
 * Applies new cost prices, computed for one warehouse, to their products and then records a single
 * audit event for the whole batch. Each product picks a calculator by its cost price mode:
 * global-mode products get a global calculator with just the price, and the others get a
 * per-warehouse calculator holding only the given warehouse and price.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class CalculatedCostPricesUpdaterService : ICalculatedCostPricesUpdaterService
    {
        private readonly IProductRepository productRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ICostPriceCalculatorFactory costPriceCalculatorFactory;
        
        public CalculatedCostPricesUpdaterService(IProductRepository productRepository, IAuditEventDAO auditory, ICostPriceCalculatorFactory costPriceCalculatorFactory)
        {
            this.productRepository = productRepository;
            this.auditory = auditory;
            this.costPriceCalculatorFactory = costPriceCalculatorFactory;
        }

        public void Update(int warehouseId, CalculatedCostPriceDTO[] costPrices, SenderDTO sender)
        {
            // Products are fetched in one batch by the ids in the input.
            foreach (var product in productRepository.LoadByIds(costPrices.Select(x => x.ProductId).ToArray()))
            {
                // Single throws if a product id appears more than once in costPrices, so each
                // product must be listed once.
                var newCostPrice = costPrices.Single(x => x.ProductId == product.Id).NewCostPrice;

                var calculator = product.CostPriceMode is Common.Warehouse.CostPriceMode.Global ? 
                    costPriceCalculatorFactory.CreateGlobal(newCostPrice) :
                    costPriceCalculatorFactory.CreateByWarehouse(product, [new(warehouseId, newCostPrice)]);

                product.UpdateCostPrice(calculator);
            }

            // The audit event is written once after the loop, even for an empty array, and its
            // details carry the whole input.
            this.auditory.Register(Audit.Event(AuditEventType.CostPrice_Update, sender)
                           .Text(Res.Msg.MSG_COST_PRICES_UPDATED)
                           .Details(Audit.Details(costPrices)));
        }
    }
}
