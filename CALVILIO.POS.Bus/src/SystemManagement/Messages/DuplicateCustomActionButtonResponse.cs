/*
 * Returns a copied custom action button as its edition DTO, with the overridden Data holding an
 * empty DTO from construction until replaced.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCustomActionButton
[TypeScriptMessage]
public class DuplicateCustomActionButtonResponse : DuplicateResponse<CustomActionButtonForEditionDTO>
{
    public DuplicateCustomActionButtonResponse() : base()
    {
        Data = new();
    }

    public override CustomActionButtonForEditionDTO Data { get; set; }
}
#endregion
