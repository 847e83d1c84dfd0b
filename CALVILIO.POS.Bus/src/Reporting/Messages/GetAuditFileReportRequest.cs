/*
 * Request for an audit file report. It is built from monitor options, can include events, and
 * names the output file type and a query name.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAuditFileReportRequest : AbstractMessage
{
	public GetAuditFileReportRequest()
	{
		Options = new AuditMonitorOptionsDTO();
		IncludeEvents = false;
		// PDF is the output format whenever FileType is left at its default. QueryName starts
		// empty, not null.
		FileType = ReportFileType.PDF;
		QueryName = string.Empty;
	}

	public AuditMonitorOptionsDTO Options { get; set; }

	public bool IncludeEvents { get; set; }

	public ReportFileType FileType { get; set; }

	public string QueryName { get; set; }
}
