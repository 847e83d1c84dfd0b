/*
 * Answers a coupon settings save; the class only binds SaveResponse to the settings edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveCouponSettingsResponse : SaveResponse<CouponSettingsForEditionDTO>
{
}
