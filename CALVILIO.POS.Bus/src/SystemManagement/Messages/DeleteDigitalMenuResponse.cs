using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to delete a digital menu.
/// </summary>
[TypeScriptMessage]
public class DeleteDigitalMenuResponse : DeleteResponse<DigitalMenuInListDTO>
{
}
