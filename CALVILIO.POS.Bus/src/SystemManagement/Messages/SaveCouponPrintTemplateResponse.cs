/*
 * Answers a coupon print template save; adds nothing to SaveResponse bound to the edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveCouponPrintTemplateResponse : SaveResponse<CouponPrintTemplateForEditionDTO>
{
}
