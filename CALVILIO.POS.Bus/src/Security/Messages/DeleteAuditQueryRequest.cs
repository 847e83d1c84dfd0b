/*
 * Request naming a saved audit query to delete; Name starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class DeleteAuditQueryRequest : AbstractMessage
{
    public DeleteAuditQueryRequest()
    {
        Name = string.Empty;
    }

    public string Name { get; set; }
}
