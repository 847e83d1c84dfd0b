/*
 * Requests the coupon settings list as list DTOs, adding no members to GetAllRequest; flagged
 * IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCouponSettings
[TypeScriptMessage(IsBlocking = true)]
public class GetAllCouponSettingsRequest : GetAllRequest<CouponSettingsInListDTO>
{
    public GetAllCouponSettingsRequest() : base()
    {
    }
}
#endregion
