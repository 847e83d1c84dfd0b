/*
 * Request and response messages that list the saved views of one report. The report is chosen by
 * the string ReportId, and the views come back as an array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetReportViewsRequest : AbstractMessage
{
    public GetReportViewsRequest()
    {
        // ReportId starts as an empty string, so a new request names no report but is never null.
        ReportId = "";
    }

    public string ReportId { get; set; }
}

[TypeScriptMessage]
public class GetReportViewsResponse : AbstractMessage
{
    public GetReportViewsResponse()
    {
        Views = new ReportViewDTO[] { };
    }

    public ReportViewDTO[] Views { get; set; }
}
