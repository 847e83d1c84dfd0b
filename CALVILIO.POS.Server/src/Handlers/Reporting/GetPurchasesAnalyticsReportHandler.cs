/*
 * Turns each purchases analytics request into one call on the report service, which the
 * constructor supplies as the handler's only collaborator.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Answers a purchases analytics report for a date range and warehouses; the service result is
    /// returned unchanged.
    /// </summary>
    public class GetPurchasesAnalyticsReportHandler : AutoCommitMessageHandler<GetPurchasesAnalyticsReportRequest>
    {
        /// <summary>
        /// The only state this handler holds; requests read it and never change it.
        /// </summary>
        private readonly IReportService service;

        public GetPurchasesAnalyticsReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetPurchasesAnalyticsReportRequest request)
        {
            // From, To and WarehouseIds are forwarded as they stand, so any range check or
            // empty-warehouse handling is left to the service.
            return new GetPurchasesAnalyticsReportResponse
            {
                Report = service.GetPurchasesAnalyticsReport(request.From, request.To, request.WarehouseIds)
            };
        }
    }
}
