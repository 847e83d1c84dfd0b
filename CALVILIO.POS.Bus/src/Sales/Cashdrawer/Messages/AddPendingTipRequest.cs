/*
 * Carries one decimal tip amount in a bus request; a new instance starts with the amount at zero.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class AddPendingTipRequest : AbstractMessage
{
    public decimal TipToAdd { get; set; }

    public AddPendingTipRequest()
    {
        TipToAdd = 0;
    }
}
