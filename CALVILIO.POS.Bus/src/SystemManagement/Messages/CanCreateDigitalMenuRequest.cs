using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to check whether the operator can create a new Smart Menu.
/// </summary>
[TypeScriptMessage]
public class CanCreateDigitalMenuRequest : AbstractMessage
{
}
