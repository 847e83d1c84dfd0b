/*
 * Carries the reply to a tickets-by-workplace-and-time-frame report request as one
 * TableCompanionsByWorkplaceAndTimeFrameReportDTO. The constructor creates that DTO, so a new
 * response starts with a non-null Report.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTicketsByWorkplaceAndTimeFrameReportResponse : AbstractMessage
    {
        public GetTicketsByWorkplaceAndTimeFrameReportResponse()
        {
            Report = new TableCompanionsByWorkplaceAndTimeFrameReportDTO();
        }

        public TableCompanionsByWorkplaceAndTimeFrameReportDTO Report { get; set; }
    }
}
