/*
 * Asks for a custom action button to be validated; the overridden Data holds its edition DTO,
 * empty at first, and IsBlocking is set.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region ValidateCustomActionButton

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCustomActionButtonRequest : ValidateRequest<CustomActionButtonForEditionDTO>
{
    public ValidateCustomActionButtonRequest()
    {
        Data = new();
    }

    public override CustomActionButtonForEditionDTO Data { get; set; }
}
#endregion
