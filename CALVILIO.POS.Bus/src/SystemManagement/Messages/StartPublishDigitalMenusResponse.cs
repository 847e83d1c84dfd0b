using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to start publication of digital menus.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class StartPublishDigitalMenusResponse : AbstractMessage
{
}
