/*
 * Request message naming one POS group by its integer PosGroupId, which the constructor presets to
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetSaleCenterForPosGroupRequest : AbstractMessage
{
    public GetSaleCenterForPosGroupRequest()
    {
        PosGroupId = 0;
    }

    public int PosGroupId { get; set; }
}
