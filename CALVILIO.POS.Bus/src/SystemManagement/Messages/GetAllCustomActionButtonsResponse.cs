/*
 * Returns custom action buttons as a list DTO array; All starts as the shared empty array, so a
 * fresh response iterates zero items rather than failing on null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCustomActionButtons
[TypeScriptMessage]
public class GetAllCustomActionButtonsResponse : GetAllResponse<CustomActionButtonInListDTO>
{
    public GetAllCustomActionButtonsResponse() : base()
    {
        All = Array.Empty<CustomActionButtonInListDTO>();
    }

    public override CustomActionButtonInListDTO[] All { get; set; }
}
#endregion
