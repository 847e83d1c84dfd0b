/*
 * Builds a PDF of the stock change sent in the request, hiding cost prices unless the sender's
 * profile grants the permission to show them. Process loads the sender, reads that permission into
 * a flag, and hands the flag and the localizer's Localize method to the report builder, which
 * exports a report made from the request's stock change.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

/// <summary>
/// Holds the localizer and user repository for building the stock change report; no Process is
/// shown on it.
/// </summary>
public class GetStockChangeAsPdfHandler : AutoCommitMessageHandler<GetStockChangeAsPdfRequest>
{
    private readonly IReportLocalizer localizer;
    private readonly IUserRepository userRepository;

    public GetStockChangeAsPdfHandler(IReportLocalizer localizer, IUserRepository userRepository)
    {
        this.localizer = localizer;
        this.userRepository = userRepository;
    }

    protected override AbstractMessage Process(GetStockChangeAsPdfRequest request)
    {
        // The sender is loaded on every request; if UserId has no value, the Value access throws.
        var showCostPrices = userRepository.FindById(request.Sender.UserId!.Value).Profile.GetPermissions().Contains(Permission.StockChange_ShowCostPrices);
        // The report is made from the stock change carried in the request, not reloaded from a
        // repository.
        return new GetStockChangeAsPdfResponse
        {
            Pdf = new StockChangeDocumentReportBuilder(localizer.Localize, showCostPrices).ExportTo(ReportFileType.PDF, StockChangeDocumentReport.Create(request.StockChange))
        };
    }
}
