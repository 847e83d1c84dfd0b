/*
 * Response that holds the current amount, a decimal that stays zero unless set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

[TypeScriptMessage]
public class GetCurrentAmountResponse : AbstractMessage
{
	public decimal Amount { get; set; }
}
