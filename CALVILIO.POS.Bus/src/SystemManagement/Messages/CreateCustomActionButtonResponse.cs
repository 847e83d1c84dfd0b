/*
 * Returns the created custom action button as its edition DTO, with the overridden Data set to an
 * empty instance at construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCustomActionButton
[TypeScriptMessage]
public class CreateCustomActionButtonResponse : CreateResponse<CustomActionButtonForEditionDTO>
{
    public CreateCustomActionButtonResponse() : base()
    {
        Data = new();
    }

    public override CustomActionButtonForEditionDTO Data { get; set; }
}
#endregion
