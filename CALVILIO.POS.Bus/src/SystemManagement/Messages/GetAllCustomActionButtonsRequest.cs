/*
 * Requests the custom action button list as list DTOs; no members beyond GetAllRequest, and
 * flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCustomActionButtons
[TypeScriptMessage(IsBlocking = true)]
public class GetAllCustomActionButtonsRequest : GetAllRequest<CustomActionButtonInListDTO>
{
    public GetAllCustomActionButtonsRequest() : base()
    {
    }
}
#endregion
