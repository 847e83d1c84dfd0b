/*
 * Returns the edited custom action button as its edition DTO; the overridden Data begins as an
 * empty DTO, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCustomActionButton
[TypeScriptMessage]
public class EditCustomActionButtonResponse : EditResponse<CustomActionButtonForEditionDTO>
{
    public EditCustomActionButtonResponse() : base()
    {
        Data = new();
    }

    public override CustomActionButtonForEditionDTO Data { get; set; }
}
#endregion
