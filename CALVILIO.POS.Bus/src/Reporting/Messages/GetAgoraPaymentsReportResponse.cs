/*
 * Response for the payments report. Success and ErrorMessage carry the outcome, and Sales holds
 * rows grouped by day.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetAgoraPaymentsReportResponse : AbstractMessage
{
	public GetAgoraPaymentsReportResponse()
	{
		// By default the response reads as a failure with no message and no rows until a handler
		// fills it in.
		Success = false;
		ErrorMessage = string.Empty;
		Sales = Array.Empty<AgoraPaymentsSalesByDayDTO>();
	}
	public Boolean Success { get; set; }
	public string ErrorMessage { get; set; }
	public AgoraPaymentsSalesByDayDTO[] Sales { get; set; }
}
