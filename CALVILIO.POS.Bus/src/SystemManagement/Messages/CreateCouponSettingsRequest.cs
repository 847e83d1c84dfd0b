/*
 * Requests a new coupon settings record; everything it carries comes from CreateRequest bound to
 * the settings edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCouponSettings
[TypeScriptMessage]
public class CreateCouponSettingsRequest : CreateRequest<CouponSettingsForEditionDTO>
{
    public CreateCouponSettingsRequest() : base()
    {
    }
}
#endregion
