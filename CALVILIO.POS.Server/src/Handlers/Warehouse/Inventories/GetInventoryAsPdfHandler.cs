/*
 * Renders an inventory to PDF from the copy sent in the request, so unsaved edits print as they
 * stand. Cost prices appear only if the sender's profile holds the inventory cost-price
 * permission.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class GetInventoryAsPdfHandler(IReportLocalizer localizer, IUserRepository userRepository)
    : AutoCommitMessageHandler<GetInventoryAsPdfRequest>
{
    protected override AbstractMessage Process(GetInventoryAsPdfRequest request)
    {
        // The flag comes from the stored user's profile; no field in the request sets it.
        var showCostPrices = userRepository.FindById(request.Sender.UserId!.Value).Profile.GetPermissions().Contains(Permission.Inventory_ShowCostPrices);
        return new GetInventoryAsPdfResponse
        {
            Pdf = new InventoryDocumentReportBuilder(localizer.Localize, showCostPrices).ExportTo(ReportFileType.PDF, InventoryDocumentReport.Create(request.Inventory))
        };
    }
}
