/*
 * Renders the production carried in the request as a PDF and includes cost prices only when the
 * sending user's profile grants Production_ShowCostPrices. The user repository resolves that
 * permission, and the localizer's Localize method is passed to the report builder for its text.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    /// <summary>
    /// Keeps a report localizer and a user repository for rendering a production as a PDF; the
    /// constructor only stores them.
    /// </summary>
    public class GetProductionAsPdfHandler : AutoCommitMessageHandler<GetProductionAsPdfRequest>
    {
        private readonly IReportLocalizer localizer;
        private readonly IUserRepository userRepository;

        public GetProductionAsPdfHandler(IReportLocalizer localizer, IUserRepository userRepository)
        {
            this.localizer = localizer;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(GetProductionAsPdfRequest request)
        {
            // The sender's user id must be present. The permission is read from the user's stored
            // profile rather than from the request, so the profile as loaded now decides whether
            // costs appear.
            var showCostPrices = userRepository.FindById(request.Sender.UserId!.Value).Profile.GetPermissions().Contains(Permission.Production_ShowCostPrices);
            return new GetProductionAsPdfResponse
            {
                Pdf = new ProductionDocumentReportBuilder(localizer.Localize, showCostPrices).ExportTo(ReportFileType.PDF, ProductionDocumentReport.FromProduction(request.Production))
            };
        }
    }
}
