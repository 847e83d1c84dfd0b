/*
 * Satisfies IStockService without any stock data behind it: every method answers at once and
 * ignores its arguments. The single stock-info query returns a newly built StockInfoDTO with
 * default values. Every list query returns an empty sequence, never null. This covers current
 * stock, cost prices, deliveries, exports, restock proposals and low stock warnings. Callers that
 * loop over the results do no work and need no null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullStockService : IStockService
    {
        /// <summary>
        /// A new DTO is built on each call, so one caller's changes never reach another caller.
        /// </summary>
        public StockInfoDTO GetGlobalStockInfo(int productId)
        {
            return new StockInfoDTO();
        }

        /// <summary>
        /// The result is empty whether warehouseId is null or set, and however many product ids are
        /// passed, including none.
        /// </summary>
        public IEnumerable<CurrentStockDTO> GetCurrentStock(int? warehouseId, params int[] productsId)
        {
            return Enumerable.Empty<CurrentStockDTO>();
        }

        /// <summary>
        /// This overload and the one for a production both report no warnings, so nothing ever
        /// looks short of stock.
        /// </summary>
        public IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(TicketLine line)
        {
            return Enumerable.Empty<LowStockWarningDTO>();
        }

        public IEnumerable<ProductCostPriceDTO> GetProductCostPrices(int warehouseId, int[] productIds)
        {
            return Enumerable.Empty<ProductCostPriceDTO>();
        }

        public IEnumerable<AvgPurchasePriceInfoDTO> GetAvgPurchasePriceInfo(int[] productIds, DateTime from, DateTime to, int noteIdToExclude, int currentWarehouseId)
        {
            return Enumerable.Empty<AvgPurchasePriceInfoDTO>();
        }

        public IEnumerable<SaleFormatCostPriceDTO> GetSaleFormatCostPrices(int[] saleFormatIds)
        {
            return Enumerable.Empty<SaleFormatCostPriceDTO>();
        }

        public IEnumerable<UpcomingDeliveryDTO> GetUpcomingDeliveries(int productId)
        {
            return Enumerable.Empty<UpcomingDeliveryDTO>();
        }

        /// <summary>
        /// Restock proposals are always empty, whether built by supplier, by warehouse filters or
        /// by product list, so there is never anything to reorder.
        /// </summary>
        public IEnumerable<RestockProposalDTO> CreateRestockProposal(int supplierId, int warehouseId, bool includeAllProducts)
        {
            return Enumerable.Empty<RestockProposalDTO>();
        }

        public IEnumerable<RestockProposalDTO> CreateRestockProposalByWarehouse(int warehouseId, int[] familyIds, int[] categoryIds, bool includeAllProducts, DateTime fromDate)
        {
            return Enumerable.Empty<RestockProposalDTO>();
        }

        public IEnumerable<RestockProposalDTO> CreateRestockProposalByProducts(int supplierId, int warehouseId, int[] productIds)
        {
            return Enumerable.Empty<RestockProposalDTO>();
        }

        public IEnumerable<XmlProductStockDTO> GetStocksToExport(int? categoryId, int? warehouseId)
        {
            return Enumerable.Empty<XmlProductStockDTO>();
        }

        public IEnumerable<StockProductDTO> GetStockProducts(int[] productIds)
        {
            return Enumerable.Empty<StockProductDTO>();
        }

        public IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(Production production)
        {
            return Enumerable.Empty<LowStockWarningDTO>();
        }
    }
}
