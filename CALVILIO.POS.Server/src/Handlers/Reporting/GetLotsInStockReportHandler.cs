/*
 * Gets the lots-in-stock report for a date range and keeps only lots in the requested warehouses.
 * When filter text is given, it also keeps only products whose names contain that text, ignoring
 * case.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetLotsInStockReportHandler(IReportService service) : AutoCommitMessageHandler<GetLotsInStockReportRequest>

{
    protected override AbstractMessage Process(GetLotsInStockReportRequest request)
    {
        var report = service.GetLotsInStockReport(request.From, request.To);
        var filteredLots = FilterLots(report, request);

        return new GetLotsInStockReportResponse() { Report = filteredLots };
    }

    private LotsReportDTO FilterLots(LotsReportDTO report, GetLotsInStockReportRequest request)
    {
        var lots = report.Lots.AsEnumerable();

        lots = lots.Where(l => l.WarehouseId.IsIn(request.WarehouseIds)).ToList();

        // The text is lowercased but not trimmed, so any leading or trailing spaces must also
        // appear in the product name.
        if(!string.IsNullOrEmpty(request.Filter))
            lots = lots.Where(x => x.Product.ToLowerInvariant().Contains(request.Filter.ToLowerInvariant()));

        report.Lots = lots.ToArray();

        return report;
    }
}
