/*
 * Handles a discounts-by-user-and-type request. It forwards the From and To bounds and the POS
 * group ids to the report service and returns the built report unchanged in the response.
 */
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetDiscountsByUserAndTypeReportHandler : AutoCommitMessageHandler<GetDiscountsByUserAndTypeReportRequest>
    {
        private readonly IReportService service;

        public GetDiscountsByUserAndTypeReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetDiscountsByUserAndTypeReportRequest request)
        {
            var report = service.GetDiscountsByUserAndTypeReport(request.From, request.To, request.PosGroupsIds);
            
            return new GetDiscountsByUserAndTypeReportResponse {Report = report};
        }
    }
}
