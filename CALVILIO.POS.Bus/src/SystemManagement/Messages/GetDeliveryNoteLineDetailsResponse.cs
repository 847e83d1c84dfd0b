/*
 * Response message returning DeliveryNoteLineDetailsDTO items in LineDetails; the constructor sets
 * an empty array, so a new response has zero lines rather than null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNoteLineDetailsResponse : AbstractMessage
{
    public GetDeliveryNoteLineDetailsResponse()
    {
        LineDetails = [];
    }
    
    public DeliveryNoteLineDetailsDTO[] LineDetails { get; set; }
}
