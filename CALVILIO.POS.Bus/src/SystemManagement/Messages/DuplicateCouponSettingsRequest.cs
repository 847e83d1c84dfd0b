/*
 * Asks to copy the coupon settings record named by Id, an overridden property that starts at 0.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCouponSettings
[TypeScriptMessage]
public class DuplicateCouponSettingsRequest : DuplicateRequest<CouponSettingsForEditionDTO>
{
    public DuplicateCouponSettingsRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
