/*
 * Response message wrapping one MapClipartsDTO in Cliparts; the constructor creates a fresh
 * instance, so Cliparts is not null on a new response.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetMapClipartsResponse : AbstractMessage
{
    public GetMapClipartsResponse()
    {
        Cliparts = new MapClipartsDTO();
    }
    
    public MapClipartsDTO Cliparts { get; set; }
}
