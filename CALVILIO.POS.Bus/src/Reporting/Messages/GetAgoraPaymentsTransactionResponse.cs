/*
 * Response that holds a success flag, error text and one transaction detail object.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetAgoraPaymentsTransactionResponse : AbstractMessage
{
	public GetAgoraPaymentsTransactionResponse()
	{
		// Only Transaction is set here. Success defaults to false and ErrorMessage stays null,
		// unlike sibling responses that set it to an empty string.
		Transaction = new AgoraPaymentsTransactionDetailsDTO();
	}
	public Boolean Success { get; set; }
	public string ErrorMessage { get; set; }
	public AgoraPaymentsTransactionDetailsDTO Transaction { get; set; }
}
