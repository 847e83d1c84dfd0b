/*
 * Declares stock queries and calculations over products and warehouses. They cover global and
 * current stock, cost prices, average purchase prices, upcoming deliveries, restock proposals by
 * supplier, warehouse or product list, export data, and low-stock warnings for either a ticket
 * line or a production.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
	public interface IStockService
	{
		StockInfoDTO GetGlobalStockInfo(int productId);
		/// <summary>
		/// warehouseId is nullable, and productsId is a params array. Callers can list product ids
		/// inline after the warehouse, or pass none at all.
		/// </summary>
		IEnumerable<CurrentStockDTO> GetCurrentStock(int? warehouseId, params int[] productsId);
		/// <summary>
		/// Overloaded: this version takes a ticket line, and the one at the end of the interface
		/// takes a production.
		/// </summary>
		IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(TicketLine line);
		IEnumerable<ProductCostPriceDTO> GetProductCostPrices(int warehouseId, int[] productIds);
		/// <summary>
		/// noteIdToExclude and currentWarehouseId follow the dates, so the two int arguments must
		/// be passed in this order.
		/// </summary>
		IEnumerable<AvgPurchasePriceInfoDTO> GetAvgPurchasePriceInfo(int[] productIds, System.DateTime from, System.DateTime to, int noteIdToExclude, int currentWarehouseId);
		IEnumerable<SaleFormatCostPriceDTO> GetSaleFormatCostPrices(int[] saleFormatIds);
		IEnumerable<UpcomingDeliveryDTO> GetUpcomingDeliveries(int productId);
		IEnumerable<RestockProposalDTO> CreateRestockProposal(int supplierId, int warehouseId, bool includeAllProducts);
		/// <summary>
		/// Filters by family and category id arrays and a start date, and takes no supplier.
		/// </summary>
		IEnumerable<RestockProposalDTO> CreateRestockProposalByWarehouse(int warehouseId, int[] familyIds, int[] categoryIds, bool includeAllProducts, System.DateTime fromDate);
		IEnumerable<RestockProposalDTO> CreateRestockProposalByProducts(int supplierId, int warehouseId, int[] productIds);
		IEnumerable<XmlProductStockDTO> GetStocksToExport(int? categoryId, int? warehouseId);
		IEnumerable<StockProductDTO> GetStockProducts(int[] productIds);
		IEnumerable<LowStockWarningDTO> CalculateLowStockWarnings(Production production);
	}
}
