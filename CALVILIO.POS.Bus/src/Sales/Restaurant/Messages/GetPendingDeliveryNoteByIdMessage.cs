/*
 * Request/response pair that fetches one pending delivery note by id, with a training-mode flag on
 * the request. These default to 0 and false, and the response holds one delivery note DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPendingDeliveryNoteByIdRequest : AbstractMessage
{
    public GetPendingDeliveryNoteByIdRequest()
    {
        DeliveryNoteId = 0;
        IsTrainingMode = false;
    }

    public int DeliveryNoteId { get; set; }

    public bool IsTrainingMode { get; set; }
}

[TypeScriptMessage]
public class GetPendingDeliveryNoteByIdResponse : AbstractMessage
{
    public GetPendingDeliveryNoteByIdResponse()
    {
        DeliveryNote = new DeliveryNoteDTO();
    }

    public DeliveryNoteDTO DeliveryNote { get; set; }
}
