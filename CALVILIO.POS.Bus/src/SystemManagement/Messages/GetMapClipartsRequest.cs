/*
 * Request message with one IncludeStatusCliparts flag, which the constructor presets to false
 * unless the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetMapClipartsRequest : AbstractMessage
{
    public GetMapClipartsRequest()
    {
        IncludeStatusCliparts = false;
    }
    
    public bool IncludeStatusCliparts { get; set; }
}
