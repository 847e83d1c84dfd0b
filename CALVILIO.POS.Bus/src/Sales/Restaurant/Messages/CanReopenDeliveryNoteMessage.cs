/*
 * Request/response pair that asks whether a delivery note can be reopened. The note is named by
 * id, which starts at 0, and the answer comes back in a result DTO that is created empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class CanReopenDeliveryNoteRequest : AbstractMessage
{
    public CanReopenDeliveryNoteRequest()
    {
        DeliveryNoteId = 0;
    }

    public int DeliveryNoteId { get; set; }
}

[TypeScriptMessage]
public class CanReopenDeliveryNoteResponse : AbstractMessage
{
    public CanReopenDeliveryNoteResponse()
    {
        Result = new CanReopenDeliveryNoteResultDTO();
    }

    public CanReopenDeliveryNoteResultDTO Result { get; set; }
}
