/*
 * Answers a coupon print template deletion; adds no members to DeleteResponse bound to the list
 * DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DeleteCouponPrintTemplate
[TypeScriptMessage]
public class DeleteCouponPrintTemplateResponse : DeleteResponse<CouponPrintTemplateInListDTO>
{
}
#endregion
