/*
 * Builds the discounts-by-user-and-product report for the requested date range and POS groups by
 * calling the report service, then returns the report unchanged in the response.
 */
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetDiscountsByUserAndProductReportHandler : AutoCommitMessageHandler<GetDiscountsByUserAndProductReportRequest>
    {
        private readonly IReportService service;

        public GetDiscountsByUserAndProductReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
        }

        /// <summary>
        /// From, To and PosGroupsIds are forwarded exactly as received, and the report is put in
        /// the response as the service builds it.
        /// </summary>
        protected override Bus.Common.Messages.AbstractMessage Process(GetDiscountsByUserAndProductReportRequest request)
        {
            var report = service.GetDiscountsByUserAndProductReport(request.From, request.To, request.PosGroupsIds);

            return new GetDiscountsByUserAndProductReportResponse {Report = report};
        }
    }
}
