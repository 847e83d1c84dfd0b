/*
 * Answers a product-sales-by-user report request by forwarding its date range, POS groups and
 * delivery-note flag to the report service and returning the report it builds.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductSalesByUserReportHandler : AutoCommitMessageHandler<GetProductSalesByUserReportRequest>
    {
        private readonly IReportService service;

        public GetProductSalesByUserReportHandler(IReportService service)
        {
            this.service = service;
        }

        /// <summary>
        /// No filtering or sorting is applied here, so the row order in the response is whatever
        /// the service produced.
        /// </summary>
        protected override AbstractMessage Process(GetProductSalesByUserReportRequest request)
        {
            return new GetProductSalesByUserReportResponse
            {
                Report = service.GetProductSalesByUserReport(request.From,
                                                             request.To,
                                                             request.PosGroupsIds,
                                                             request.IncludeDeliveryNotes)
            };
        }
    }
}
