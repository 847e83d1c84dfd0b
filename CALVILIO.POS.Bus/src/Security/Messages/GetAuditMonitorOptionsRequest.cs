/*
 * Request with no parameters for the options the audit monitor offers.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorOptionsRequest : AbstractMessage
{
    public GetAuditMonitorOptionsRequest()
    {
    }
}
