using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to get the publish status of the digital menus.
/// </summary>
[TypeScriptMessage]
public class GetSmartMenuPublishStatusRequest : AbstractMessage
{
}
