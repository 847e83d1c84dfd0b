/*
 * Request that names one report by ReportId. ReportId starts as an empty string rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class ClearDefaultReportViewRequest : AbstractMessage
{
	public ClearDefaultReportViewRequest()
	{
		ReportId = string.Empty;
	}
	public string ReportId { get; set; }
}
