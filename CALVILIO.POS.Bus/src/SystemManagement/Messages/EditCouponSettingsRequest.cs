/*
 * Asks to edit the coupon settings named by Id, starting at 0; anything else comes from the
 * EditRequest base.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCouponSettings
[TypeScriptMessage]
public class EditCouponSettingsRequest : EditRequest<CouponSettingsForEditionDTO>
{
    public EditCouponSettingsRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
