/*
 * Request message that carries one report view to add. The constructor fills View with a new
 * ReportViewDTO, so it starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class AddReportViewRequest : AbstractMessage
{
	public AddReportViewRequest()
	{
		View = new ReportViewDTO();
	}
	public ReportViewDTO View { get; set; }
}
