/*
 * Request that looks up a single payments transaction from the selected POS groups and a PSP
 * string. Both fields start empty, never null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAgoraPaymentsTransactionRequest : AbstractMessage
{
	public GetAgoraPaymentsTransactionRequest()
	{
		PosGroups = Array.Empty<PosGroupInListDTO>();
		PSP = string.Empty;
	}

	public PosGroupInListDTO[] PosGroups { get; set; }
	public string PSP { get; set; }
}
