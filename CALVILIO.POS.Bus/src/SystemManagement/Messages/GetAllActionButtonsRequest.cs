/*
 * Request message with one PosType field, which the constructor presets to PosType.POS so a sender
 * that skips it still sends a defined type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllActionButtonsRequest : AbstractMessage
{
    public GetAllActionButtonsRequest()
    {
        PosType = PosType.POS;
    }
    
    public PosType PosType { get; set; }
}
