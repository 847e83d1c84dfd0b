/*
 * Response that lists transaction summaries along with a Success flag and an ErrorMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetAgoraPaymentsTransactionsResponse : AbstractMessage
{
	public GetAgoraPaymentsTransactionsResponse()
	{
		// Until filled in, the response reports failure with an empty message and an empty,
		// non-null Transactions array.
		Success = false;
		ErrorMessage = string.Empty;
		Transactions = Array.Empty<AgoraPaymentsTransactionSummaryDTO>();
	}
	public Boolean Success { get; set; }
	public string ErrorMessage { get; set; }
	public AgoraPaymentsTransactionSummaryDTO[] Transactions { get; set; }
}
