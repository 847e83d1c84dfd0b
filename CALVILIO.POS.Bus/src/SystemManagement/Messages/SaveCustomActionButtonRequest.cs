/*
 * Asks to save a custom action button; the overridden Data holds its edition DTO, set to an empty
 * instance at construction, flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region SaveCustomActionButton

[TypeScriptMessage(IsBlocking = true)]
public class SaveCustomActionButtonRequest : SaveRequest<CustomActionButtonForEditionDTO>
{
    public SaveCustomActionButtonRequest()
    {
        Data = new();
    }

    public override CustomActionButtonForEditionDTO Data { get; set; }
}
#endregion
