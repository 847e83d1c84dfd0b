/*
 * Request/response pair that searches pending delivery notes by free text, which starts empty.
 * Matches come back as full DeliveryNoteDTO entries, the same type the by-id lookup returns.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPendingDeliveryNotesByTextRequest : AbstractMessage
{
    public GetPendingDeliveryNotesByTextRequest()
    {
        Text = "";
    }

    public string Text { get; set; }
}

[TypeScriptMessage]
public class GetPendingDeliveryNotesByTextResponse : AbstractMessage
{
    public GetPendingDeliveryNotesByTextResponse()
    {
        DeliveryNotes = new DeliveryNoteDTO[] { };
    }

    public DeliveryNoteDTO[] DeliveryNotes { get; set; }
}
