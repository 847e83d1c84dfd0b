using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to start publication of digital menus.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class StartPublishDigitalMenusRequest : AbstractMessage
{
}
