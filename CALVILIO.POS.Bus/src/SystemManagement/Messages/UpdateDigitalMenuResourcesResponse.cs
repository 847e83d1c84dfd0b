using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response indicating the result of the operation.
/// </summary>
[TypeScriptMessage]
public class UpdateDigitalMenuResourcesResponse : AbstractMessage
{
}
