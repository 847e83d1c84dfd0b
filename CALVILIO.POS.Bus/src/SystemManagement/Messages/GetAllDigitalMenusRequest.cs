using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to get all digital menus.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllDigitalMenusRequest : GetAllRequest<DigitalMenuInListDTO>
{
}
