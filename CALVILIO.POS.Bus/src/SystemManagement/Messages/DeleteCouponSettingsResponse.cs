/*
 * Answers a coupon settings deletion with only what DeleteResponse, bound to the settings list
 * DTO, provides.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DeleteCouponSettings
[TypeScriptMessage]
public class DeleteCouponSettingsResponse : DeleteResponse<CouponSettingsInListDTO>
{
}
#endregion
