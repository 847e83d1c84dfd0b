/*
 * Request for the payments transactions of one Date across the selected POS groups, with a cutoff
 * time and a flag for treating Amex as external.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAgoraPaymentsTransactionsRequest : AbstractMessage
{
	public GetAgoraPaymentsTransactionsRequest()
	{
		PosGroups = Array.Empty<PosGroupInListDTO>();
		// Date and CutoffTime are non-nullable, so they default to DateTime.MinValue until a
		// caller sets them.
		Date = DateTime.MinValue;
		CutoffTime = DateTime.MinValue;
		AmexIsExternal = false;
	}

	public PosGroupInListDTO[] PosGroups { get; set; }
	public DateTime Date { get; set; }
	public DateTime CutoffTime { get; set; }
	public bool AmexIsExternal { get; set; }
}
