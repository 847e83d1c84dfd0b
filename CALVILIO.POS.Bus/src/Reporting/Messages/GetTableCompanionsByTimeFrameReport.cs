/*
 * Two request and response pairs for table companion reports. One groups by time frame; the other
 * groups by workplace and time frame. Both requests carry the same members: a date range, POS
 * group ids, a time frame group id and a delivery-note switch. Each response wraps its own report
 * DTO type, created empty in the constructor.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetTableCompanionsByTimeFrameReportRequest : AbstractMessage
{
    public GetTableCompanionsByTimeFrameReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    /// <summary>
    /// The constructor does not assign TimeFrameGroupId, so it starts at the int default of 0. That
    /// is the same value the workplace variant sets explicitly.
    /// </summary>
    public int TimeFrameGroupId { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetTableCompanionsByTimeFrameReportResponse : AbstractMessage
{
    public GetTableCompanionsByTimeFrameReportResponse()
    {
        Report = new TableCompanionsByTimeFrameReportDTO();
    }

    public TableCompanionsByTimeFrameReportDTO Report { get; set; }
}


/// <summary>
/// This request has exactly the same members and defaults as the time frame request above. Only its
/// message type differs, and its response carries a workplace-and-time-frame report.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetTableCompanionsByWorkplaceAndByTimeFrameReportRequest : AbstractMessage
{
    public GetTableCompanionsByWorkplaceAndByTimeFrameReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        TimeFrameGroupId = 0;
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public int TimeFrameGroupId { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetTableCompanionsByWorkplaceAndByTimeFrameReportResponse : AbstractMessage
{
    public GetTableCompanionsByWorkplaceAndByTimeFrameReportResponse()
    {
        // The DTO is TableCompanionsByWorkplaceAndTimeFrameReportDTO, and its name drops the "By"
        // that the message names use.
        Report = new TableCompanionsByWorkplaceAndTimeFrameReportDTO();
    }

    public TableCompanionsByWorkplaceAndTimeFrameReportDTO Report { get; set; }
}
