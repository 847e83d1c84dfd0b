/*
 * Request and response messages for a tickets report grouped by sale center. The request carries a
 * date range, POS group ids and a delivery-note switch.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetTicketsBySaleCenterReportRequest : AbstractMessage
{
    public GetTicketsBySaleCenterReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetTicketsBySaleCenterReportResponse : AbstractMessage
{
    public GetTicketsBySaleCenterReportResponse()
    {
        // The payload type is TableCompanionsBySaleCenterReportDTO, the same one the table
        // companions by sale center response uses. Changing that DTO affects both messages.
        Report = new TableCompanionsBySaleCenterReportDTO();
    }

    public TableCompanionsBySaleCenterReportDTO Report { get; set; }
}
