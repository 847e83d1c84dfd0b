/*
 * Returns the table companions report split by workplace and time frame. It calls the report
 * service's GetTableCompanionsByWorkplaceAndTimeFrameReport with the request's date range, time
 * frame group, POS groups and delivery-note flag, and returns the result unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTableCompanionsByWorkplaceAndByTimeFrameReportHandler : AutoCommitMessageHandler<GetTableCompanionsByWorkplaceAndByTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetTableCompanionsByWorkplaceAndByTimeFrameReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTableCompanionsByWorkplaceAndByTimeFrameReportRequest request)
        {
            return new GetTableCompanionsByWorkplaceAndByTimeFrameReportResponse { Report = service.GetTableCompanionsByWorkplaceAndTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes) };
        }
    }
}
