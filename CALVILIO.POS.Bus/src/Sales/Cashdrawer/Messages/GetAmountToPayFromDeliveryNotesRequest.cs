/*
 * Asks for an amount to pay given a list of integer delivery note ids.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class GetAmountToPayFromDeliveryNotesRequest : AbstractMessage
{
    public int[] DeliveryNoteIds { get; set; }

    public GetAmountToPayFromDeliveryNotesRequest()
    {
        // Empty by default, so an unset request sends no ids rather than null.
        DeliveryNoteIds = new int[0];
    }
}
