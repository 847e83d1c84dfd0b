/*
 * Request and response messages for a preview of the system close-out report. The request has no
 * fields, and the response holds the preview as a string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetSystemCloseOutReportPreviewRequest : AbstractMessage { }

[TypeScriptMessage]
public class GetSystemCloseOutReportPreviewResponse : AbstractMessage
{
    public GetSystemCloseOutReportPreviewResponse()
    {
        // Preview starts as an empty string, never null.
        Preview = string.Empty;
    }

    public string Preview { get; set; }
}
