/*
 * Data queries behind dashboard widgets, each returning a DTO shaped for one widget. Sales,
 * payment, major group and ticket figures are scoped by an array of workplaces, and the period is
 * chosen by calling a separate method for today, week, month or year rather than by passing a
 * period parameter. Stock figures are scoped by warehouses, while heat maps take an explicit date
 * range and a half-hour switch.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services;

public interface IWidgetDAO
{
    SalesWidgetDTO GetSales(Workplace[] workplaces);
    PeriodSalesWidgetDTO GetTodaySales(Workplace[] workplace);
    PeriodSalesWidgetDTO GetWeekSales(Workplace[] workplace);
    PeriodSalesWidgetDTO GetYearSales(Workplace[] workplace);
    PeriodSalesWidgetDTO GetMonthSales(Workplace[] workplace);
    MajorGroupSalesWidgetDTO[] GetTodayMajorGroupSales(Workplace[] workplaces);
    MajorGroupSalesWidgetDTO[] GetWeekMajorGroupSales(Workplace[] workplaces);
    MajorGroupSalesWidgetDTO[] GetMonthMajorGroupSales(Workplace[] workplaces);
    MajorGroupSalesWidgetDTO[] GetYearMajorGroupSales(Workplace[] workplaces);
    PaymentSalesWidgetDTO[] GetTodayPaymentSales(Workplace[] workplace);
    PaymentSalesWidgetDTO[] GetWeekPaymentSales(Workplace[] workplace);
    PaymentSalesWidgetDTO[] GetMonthPaymentSales(Workplace[] workplace);
    PaymentSalesWidgetDTO[] GetYearPaymentSales(Workplace[] workplace);
    /// <summary>
    /// Unlike the array-scoped queries, users are read for a single workplace, and one occupancy
    /// overload works on a single sale center instead of workplaces.
    /// </summary>
    UserWidgetDTO[] GetUsers(Workplace workplace);
    OccupancyWidgetDTO GetOccupancy(Workplace[] workplaces);
    OccupancyWidgetDTO GetOccupancy(SaleCenter saleCenter);

    /// <summary>
    /// Stock widgets are scoped by Warehouse entities; the parameters named warehouseIds still hold
    /// entities, not ids.
    /// </summary>
    StockValueSummaryWidgetDTO GetStockValue(Warehouse[] warehouses);
    WarehouseStockValueWidgetDTO[] GetWarehouseStockValue(Warehouse[] warehouseIds);
    MajorGroupStockValueDTO[] GetMajorGroupStockValues(Warehouse[] warehouseIds);
    PendingPurchaseOrderDTO[] GetPendingPurchaseOrders(Warehouse[] warehouseIds);
    ProductStockDTO[] GetProductsUnderMinStock(Warehouse[] warehouseIds);

    TicketsWidgetDTO GetTickets(Workplace[] workplace);

    /// <summary>
    /// The table companion and ticket duration heat maps filter by a nullable single workplace id,
    /// whereas the sales, average amount and ticket count heat maps take a workplace array.
    /// </summary>
    HeatMapDTO GetAvgTableCompanionsTicketAmountHeatMap(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours);
    HeatMapDTO GetTableCompanionsHeatMap(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours);
    HeatMapDTO GetAvgTicketAmountHeatMap(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours);
    HeatMapDTO GetSalesHeatMap(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours);
    HeatMapDTO GetAvgTicketDurationHeatMap(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours);
    HeatMapDTO GetTicketsHeatMap(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours);
}
