/*
 * Reply to an audit event request, with no fields beyond what AbstractMessage holds.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class AuditEventResponse : AbstractMessage
{
    public AuditEventResponse()
    {
        
    }
}
