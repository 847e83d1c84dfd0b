/*
 * Response message wrapping one DeliveryNoteDetailsDTO in Details; the constructor creates a fresh
 * instance so Details is not null on a newly built response.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNoteDetailsBySerieAndNumberResponse : AbstractMessage
{
    public GetDeliveryNoteDetailsBySerieAndNumberResponse()
    {
        Details = new DeliveryNoteDetailsDTO();
    }
    
    public DeliveryNoteDetailsDTO Details { get; set; }
}
