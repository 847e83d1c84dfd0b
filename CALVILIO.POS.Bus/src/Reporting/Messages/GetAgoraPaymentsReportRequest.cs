/*
 * Request for the payments report over the selected POS groups and the From–To range, with a
 * cutoff time and a flag for treating Amex as external.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAgoraPaymentsReportRequest : AbstractMessage
{
	public GetAgoraPaymentsReportRequest()
	{
		PosGroups = Array.Empty<PosGroupInListDTO>();
		// From, To and CutoffTime cannot be null, so each defaults to DateTime.MinValue. An unset
		// date therefore reads as that minimum value.
		From = DateTime.MinValue;
		To = DateTime.MinValue;
		CutoffTime = DateTime.MinValue;
		AmexIsExternal = false;
	}

	public PosGroupInListDTO[] PosGroups { get; set; }
	public DateTime From { get; set; }
	public DateTime To { get; set; }
	public DateTime CutoffTime { get; set; }
	public bool AmexIsExternal { get; set; }
}
