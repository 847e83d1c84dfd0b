/*
 * Reply to a delete audit query request, with no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;
[TypeScriptMessage]
public class DeleteAuditQueryResponse : AbstractMessage
{
    public DeleteAuditQueryResponse()
    {
        
    }
}
