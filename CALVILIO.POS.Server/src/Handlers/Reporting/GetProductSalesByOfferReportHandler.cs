/*
 * Answers a product-sales-by-offer report request by passing its date range, POS groups and
 * delivery-note flag to the report service and returning the result.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductSalesByOfferReportHandler : AutoCommitMessageHandler<GetProductSalesByOfferReportRequest>
    {
        private readonly IReportService service;

        public GetProductSalesByOfferReportHandler(IReportService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Nothing is filtered or sorted here; the response carries the report object exactly as
        /// the service returned it.
        /// </summary>
        protected override AbstractMessage Process(GetProductSalesByOfferReportRequest request)
        {
            return new GetProductSalesByOfferReportResponse
            {
                Report = service.GetProductSalesByOfferReport(request.From,
                                                              request.To,
                                                              request.PosGroupsIds,
                                                              request.IncludeDeliveryNotes)
            };
        }
    }
}
