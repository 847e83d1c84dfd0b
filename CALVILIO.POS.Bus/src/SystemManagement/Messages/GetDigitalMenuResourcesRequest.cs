using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to get the texts and translations
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetDigitalMenuResourcesRequest : AbstractMessage
{
}
