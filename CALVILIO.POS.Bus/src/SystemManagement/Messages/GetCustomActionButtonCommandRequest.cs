/*
 * Request message carrying one ActionId Guid, which the constructor presets to Guid.Empty until a
 * sender assigns a real id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCustomActionButtonCommandRequest : AbstractMessage
{
    public GetCustomActionButtonCommandRequest()
    {
        ActionId = Guid.Empty;
    }
    
    public Guid ActionId { get; set; }
}
