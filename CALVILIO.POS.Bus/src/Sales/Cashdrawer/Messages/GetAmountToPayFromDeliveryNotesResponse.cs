/*
 * Returns a single decimal amount, which reads as zero until a handler sets it.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class GetAmountToPayFromDeliveryNotesResponse : AbstractMessage
{
    public decimal Amount { get; set; }

    public GetAmountToPayFromDeliveryNotesResponse()
    {
        Amount = 0;
    }
}
