/*
 * Response message with a single CanDelete flag, which starts as false, so a reply that never sets
 * it reports false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CanDeleteColorResponse : AbstractMessage
{
    public CanDeleteColorResponse()
    {
        CanDelete = false;
    }
    public bool CanDelete { get; set; }
}
