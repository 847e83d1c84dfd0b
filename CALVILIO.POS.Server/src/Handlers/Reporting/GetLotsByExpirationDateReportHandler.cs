/*
 * Gets the lots-by-expiration-date report for a date range, then narrows its lots in memory before
 * responding. ApplyFilter narrows in three steps in turn: warehouse membership, then positive
 * final stock if requested, then a text match on lot number or product. The result replaces the
 * Lots of the same report.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetLotsByExpirationDateReportHandler(IReportService service) : AutoCommitMessageHandler<GetLotsByExpirationDateReportRequest>
{
    protected override AbstractMessage Process(GetLotsByExpirationDateReportRequest request)
    {
        var unfilteredReport = service.GetLotsByExpirationDateReport(request.From, request.To);
        var report = ApplyFilter(unfilteredReport, request);

        return new GetLotsByExpirationDateReportResponse()
        {
            Report = report
        };
    }

    private LotsReportDTO ApplyFilter(LotsReportDTO report, GetLotsByExpirationDateReportRequest request)
    {
        var lots = report.Lots.Where(l => l.WarehouseId.IsIn(request.WarehouseIds)).ToArray();

        if(request.OnlyInStock)
            lots = lots.Where(l => l.FinalStock > 0).ToArray();

        // The text is trimmed and lowercased, so " LT-7 " matches lot number "lt-70" or any
        // product containing "lt-7", whatever the case. Empty text skips this step.
        var filter = request.Filter.Trim().ToLowerInvariant();

        if(!string.IsNullOrEmpty(filter))
        {
            lots = lots.Where(x => x.Number.ToLowerInvariant().Contains(filter) ||
                                   x.Product.ToLowerInvariant().Contains(filter))
                       .ToArray();
        }

        report.Lots = lots;

        return report;
    }
}
