/*
 * Declares the report-building operations. Each returns a single report DTO for a date range,
 * whereas the query interface returns collections of rows. The parameter lists mostly repeat the
 * filters of the similarly named queries: POS group ids, time frame group id, delivery-note flag,
 * and warehouse or supplier ids. A few reports take options with no query counterpart, such as the
 * purchase-source flag or showOnlyPending, and this interface does not say how those options are
 * applied.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;

namespace CALVILIO.POS.Server.Services
{
	public interface IReportService
	{
		GlobalSalesReportDTO GetGlobalSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		ProductSalesReportDTO GetProductSalesReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		ProductSalesByCategoryReportDTO GetProductSalesByCategoryReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		UserSalesReportDTO GetUserSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		UserSalesByTimeFrameReportDTO GetUserSalesByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds);
		CustomerPurchasesReportDTO GetCustomerPurchasesReport(DateTime from, DateTime to, int[] posGroupsIds);
		SaleCenterSalesReportDTO GetSaleCenterSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		PriceListSalesReportDTO GetPriceListSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		PaymentMethodSalesReportDTO GetPaymentMethodSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		ProductSalesByTimeFrameReportDTO GetProductSalesByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		ProductSalesBySaleCenterReportDTO GetProductSalesBySaleCenterReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		/// <summary>
		/// A single report method covers what the query interface splits into two methods. The bool
		/// useIncomingDeliveryNotes picks the source, and it sits between warehouseIds and
		/// supplierIds.
		/// </summary>
		SupplierPurchasesReportDTO GetSupplierPurchasesReport(DateTime from, DateTime to, int[] warehouseIds, bool useIncomingDeliveryNotes, int[] supplierIds);
		ProductStocksReportDTO GetProductStocksReport(DateTime from, DateTime to);
		/// <summary>
		/// Two adjacent bools: the first picks the purchase data origin, the second decides whether
		/// delivery notes count in sales. They are easy to pass in the wrong order.
		/// </summary>
		ProductPurchasesAndSalesReportDTO GetPurchasesAndSalesReport(DateTime from, DateTime to, bool useIncomingDeliveryNotesAsPurchaseDataOrigin, bool includeDeliveryNotes);
		/// <summary>
		/// The last parameter plays the same role as includeDeliveryNotes in the sibling methods,
		/// despite its spelling.
		/// </summary>
		TableCompanionsByTimeFrameReportDTO GetTableCompanionsByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveyNotes);
		TicketsByTimeFrameReportDTO GetTicketsByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		TableCompanionsBySaleCenterReportDTO GetTableCompanionsBySaleCenterReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
        WorkplaceSalesReportDTO GetWorkplaceSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		CashTransactionsReportDTO GetCashTransactionsReport(DateTime from, DateTime to, int[] posGroupsIds);
		SaleCenterSalesByTimeFrameReportDTO GetSaleCenterSalesByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds);
		DailyFiscalSummaryReportDTO GetDailyFiscalSummaryReport(DateTime from, DateTime to, int[] posGroupsIds);
		InvoicesByCustomerReportDTO GetInvoicesByCustomerReport(DateTime from, DateTime to, int[] posGroupsIds);
		ProductSalesByCustomerReportDTO GetCustomerSalesByProductReport(DateTime from, DateTime to, int[] posGroupsIds);
		MajorGroupSalesReportDTO GetMajorGroupSalesReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		UserLoginsReportDTO GetUserLoginsReport(DateTime from, DateTime to);
		ProductSalesByUserReportDTO GetProductSalesByUserReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		SaleLocationSalesReportDTO GetSaleLocationSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		MenuSalesReportDTO GetMenuSalesReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		InvitationsByBusinessDayReportDTO GetInvitationsByUserReport(DateTime from, DateTime to, int[] posGroupsIds);
		ProductSalesByOfferReportDTO GetProductSalesByOfferReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes);
		ProductPreparationTimeReportDTO GetProductPreparationTimeReport(DateTime from, DateTime to, int[] posGroupsIds);
		DiscountsByUserAndProductReportDTO GetDiscountsByUserAndProductReport(DateTime from, DateTime to, int[] posGroupsIds);
		TipsByUserReportDTO GetTipsByUserReport(DateTime from, DateTime to, int[] posGroupsIds);
		DiscountsByUserAndTypeReportDTO GetDiscountsByUserAndTypeReport(DateTime from, DateTime to, int[] posGroupsIds);
		TaxesByCustomerReportDTO GetTaxesByCustomerReport(DateTime from, DateTime to, int[] posGroupsIds);
		/// <summary>
		/// The two cancellation reports share categoryIds followed by posGroupsIds, and this
		/// signature matches the single cancellations query.
		/// </summary>
		CancellationsByUserAndTypeReportDTO GetCancellationsByUserAndTypeReport(DateTime from, DateTime to, int[] categoryIds, int[] posGroupsIds);
		CancellationsByUserAndProductReportDTO GetCancellationsByUserAndProductReport(DateTime from, DateTime to, int[] categoryIds, int[] posGroupsIds);
		InvoicesPerMonthThroughYearsReportDTO GetInvoicesPerMonthThroughYearsReport(DateTime from, DateTime to, int[] posGroupsIds);
		PurchaseDetailsBySupplierReportDTO GetPurchaseDetailsBySupplierReport(DateTime from, DateTime to);
		/// <summary>
		/// Has no workplace id parameter; the only filters are the time frame group and the POS
		/// groups.
		/// </summary>
		TableCompanionsByWorkplaceAndTimeFrameReportDTO GetTableCompanionsByWorkplaceAndTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes);
		/// <summary>
		/// showOnlyPending has no counterpart in the appointments query, which takes only dates and
		/// POS groups.
		/// </summary>
		AppointmentsByDayReportDTO GetAppointmentsByDayReport(DateTime from, DateTime to, int[] posGroupsIds, bool showOnlyPending);
		PurchasePricesReportDTO GetPurchasePricesReport(DateTime from, DateTime to, int supplierId, int[] warehouseIds, bool useDeliveryNotesAsPurchaseDataOrigin, bool includeProductsWithoutPurchases);
		/// <summary>
		/// Both lot reports return LotsReportDTO.
		/// </summary>
		LotsReportDTO GetLotsInStockReport(DateTime from, DateTime to);
		LotsReportDTO GetLotsByExpirationDateReport(DateTime from, DateTime to);
		UnpaidScaleSalesReportDTO GetUnpaidScaleSalesReport(DateTime from, DateTime to, int[] posGroupsIds);
		/// <summary>
		/// As in the analytics query, posGroupsIds precedes timeFrameGroupId.
		/// </summary>
		SalesAnalyticsReportDTO GetSalesAnalyticsReport(DateTime from, DateTime to, int[] posGroupsIds, int timeFrameGroupId, bool includeDeliveryNotes);
		PurchasesAnalyticsReportDTO GetPurchasesAnalyticsReport(DateTime from, DateTime to, int[] warehouseIds);
	}
}
