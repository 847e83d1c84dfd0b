/*
 * Response message returning DeliveryNoteInListDTO summaries in DeliveryNotes, initialised to an
 * empty array so it is not null on a new instance.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNotesResponse : AbstractMessage
{
    public GetDeliveryNotesResponse()
    {
        DeliveryNotes = [];
    }
    
    public DeliveryNoteInListDTO[] DeliveryNotes { get; set; }
}
