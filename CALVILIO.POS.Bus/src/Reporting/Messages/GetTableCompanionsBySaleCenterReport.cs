/*
 * Request and response messages for a table companions report grouped by sale center. The request
 * carries a date range, POS group ids and a delivery-note switch. The response starts with an
 * empty report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetTableCompanionsBySaleCenterReportRequest : AbstractMessage
{
    public GetTableCompanionsBySaleCenterReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // PosGroupsIds starts as an empty array rather than null.
        PosGroupsIds = new int[] { };
        // IncludeDeliveryNotes defaults to false, so delivery notes are left out unless the caller
        // asks for them.
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetTableCompanionsBySaleCenterReportResponse : AbstractMessage
{
    public GetTableCompanionsBySaleCenterReportResponse()
    {
        Report = new TableCompanionsBySaleCenterReportDTO();
    }

    public TableCompanionsBySaleCenterReportDTO Report { get; set; }
}
