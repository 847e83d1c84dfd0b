/*
 * Declares the query side of reporting, with one method per report. Each method takes a date range
 * and returns a collection of row DTOs. Most sales queries narrow results with an array of POS
 * group ids. Purchase queries use warehouse and supplier id arrays instead, and several product
 * and table queries add a flag that decides whether delivery notes count. Time-frame queries also
 * take a time frame group id. The earlier members return IList and the later ones IEnumerable, so
 * code that needs indexing or Count cannot rely on a list from the IEnumerable members.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
	public interface IReportDAO
	{
		IList<GlobalSalesDTO> GetSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IList<UserSalesDTO> GetUserSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IList<ProductSalesDTO> GetProductSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IList<SaleCenterSalesDTO> GetSaleCenterSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IList<PriceListSalesDTO> GetPriceListSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		/// <summary>
		/// Both supplier purchase queries return the same SupplierPurchasesDTO rows. A caller can
		/// therefore switch between the invoice-based and the delivery-note-based query without
		/// changing how it consumes the result.
		/// </summary>
		IList<SupplierPurchasesDTO> GetSupplierPurchasesByInvoicesBetween(DateTime from, DateTime to, int[] warehouseIds, int[] supplierIds);
		IList<SupplierPurchasesDTO> GetSupplierPurchasesByIncomingDeliveryNotesBetween(DateTime from, DateTime to, int[] warehouseIds, int[] supplierIds);
		/// <summary>
		/// Takes only the date range, with no POS group, warehouse or supplier filter.
		/// </summary>
		IList<ProductStocksDTO> GetProductStocksBetween(DateTime from, DateTime to);
		/// <summary>
		/// This query and the next share ProductPurchasesAndSalesDTO and the delivery-note flag.
		/// They differ only in the name, invoiced versus incoming.
		/// </summary>
		IList<ProductPurchasesAndSalesDTO> GetProductInvoicedPurchasesAndSalesBetween(DateTime from, DateTime to, bool includeDeliveryNotes);
		IList<ProductPurchasesAndSalesDTO> GetProductIncomingPurchasesAndSalesBetween(DateTime from, DateTime to, bool includeDeliveryNotes);
		IList<CustomerPurchasesDTO> GetCustomerPurchasesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IList<PaymentMethodSalesDTO> GetPaymentMethodSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IList<ProductSalesByCategoryDTO> GetProductSalesByCategoryBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		/// <summary>
		/// timeFrameGroupId is a single id placed between the dates and the POS group array. The
		/// other time-frame queries use the same position.
		/// </summary>
		IEnumerable<ProductSalesByTimeFrameDTO> GetProductSalesByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<UserSalesByTimeFrameDTO>GetUserSalesByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds);
		IEnumerable<ProductSalesBySaleCenterDTO> GetProductSalesBySaleCenterBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<VatSaleDTO> GetVatSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<TableCompanionsByTimeFrameDTO> GetTableCompanionsByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<TableCompanionsBySaleCenterDTO> GetTableCompanionsBySaleCenterBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<CashTransactionDTO> GetCashTransactionsBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<SaleCenterSalesByTimeFrameDTO> GetSaleCenterSalesByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds);
		IEnumerable<DailyFiscalSummaryDTO> GetDailyFiscalSummariesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<InvoiceByCustomerDTO> GetInvoicesByCustomerBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<TaxByCustomerDTO> GetTaxesByCustomerBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<ProductSalesByCustomerDTO> GetProductSalesByCustomerBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<TableCompanionsAvgBySaleCenterDTO> GetTableCompanionsAvgBySaleCenterBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<TableCompanionsAvgByTimeFrameDTO> GetTableCompanionsAvgByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<MajorGroupSalesDTO> GetMajorGroupSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<UserLoginDTO> GetUserLoginsBetween(DateTime from, DateTime to);
		IEnumerable<ProductSalesByUserDTO> GetProductSalesByUserBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<SaleLocationSalesDTO> GetSaleLocationSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<MenuSalesDTO> GetMenuSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<InvitationsByBusinessDayDTO> GetInvitationsByUserBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<ProductSalesByOfferDTO> GetProductSalesByOfferBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		IEnumerable<DiscountsByUserAndProductDTO> GetDiscountsByUserAndProductBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<DiscountsByUserAndTypeDTO> GetDiscountsByUserAndTypeBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<TipsByUserDTO> GetTipsByUserBetween(DateTime from, DateTime to, int[] posGroupsIds);
		/// <summary>
		/// categoryIds comes before posGroupsIds, and both are int arrays. Swapping them at a call
		/// site still compiles and silently changes the filter.
		/// </summary>
		IEnumerable<CancellationsByUserReportDTO> GetCancellationsByUserBetween(DateTime from, DateTime to, int[] categoryIds, int[] posGroupsIds);
		IEnumerable<ProductPreparationTimeDTO> GetProductPreparationTimeBetween(DateTime from, DateTime to, int[] posGroupsIds);
		/// <summary>
		/// Unlike the others, this query names one warehouse and one product, and it puts them
		/// before the dates.
		/// </summary>
		IEnumerable<ProductHistoryDTO> GetProductHistory(int warehouseId, int productId, DateTime from, DateTime to);
		IEnumerable<InvoicesPerMonthThroughYearsDTO> GetInvoicesPerMonthThroughYearsBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<PurchaseDetailsBySupplierDTO> GetPurchaseDetailsBySupplierBetween(DateTime from, DateTime to);
        IEnumerable<WorkplaceSalesDTO> GetWorkplaceSalesBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<AppointmentsByDayDTO> GetAppointmentsBetween(DateTime from, DateTime to, int[] posGroupsIds);
		IEnumerable<TicketsByTimeFrameDTO> GetTicketsByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		/// <summary>
		/// Takes a single supplierId rather than an array, followed by two positional bools.
		/// Swapping the bools compiles without error.
		/// </summary>
		IEnumerable<PurchasePricesDTO> GetPurchasePricesBetween(DateTime from, DateTime to, int supplierId, int[] warehouseIds, bool useDeliveryNotesAsPurchaseDataOrigin, bool includeProductsWithoutPurchases);
		/// <summary>
		/// Returns one CustomQueryResultDTO rather than a sequence, and filters by user and
		/// workplace ids instead of POS groups.
		/// </summary>
		CustomQueryResultDTO GetWorkedHoursByUser(DateTime from, DateTime to, int[] userIds, int[] workplaceIds);
		/// <summary>
		/// This query and the next both return LotInReportDTO, so callers handle the stock-based
		/// and expiration-based results alike.
		/// </summary>
		IEnumerable<LotInReportDTO> GetLotsInStockBetween(DateTime from, DateTime to);
		IEnumerable<LotInReportDTO> GetLotsByExpirationDateBetween(DateTime from, DateTime to);
		IEnumerable<ScaleSaleItemDTO> GetUnpaidScaleSaleBetween(DateTime from, DateTime to, int[] posGroupsIds);
		/// <summary>
		/// The parameter order differs from the other time-frame queries: posGroupsIds comes before
		/// timeFrameGroupId. Callers must match this order.
		/// </summary>
		IEnumerable<SalesAnalyticsDTO> GetSalesAnalyticsBetween(DateTime from, DateTime to, int[] posGroupsIds, int timeFrameGroupId, bool includeDeliveryNotes);
		/// <summary>
		/// Purchases analytics filter by warehouse ids only.
		/// </summary>
		IEnumerable<PurchasesAnalyticsDTO> GetPurchasesAnalyticsBetween(DateTime from, DateTime to, int[] warehouseIds);
	}
}
