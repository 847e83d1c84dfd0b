/*
 * Request message listing several delivery notes by id in DeliveryNoteIds, which starts as an
 * empty array instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNoteLineDetailsRequest : AbstractMessage
{
    public GetDeliveryNoteLineDetailsRequest()
    {
        DeliveryNoteIds = [];
    }
    public int[] DeliveryNoteIds { get; set; }
}
