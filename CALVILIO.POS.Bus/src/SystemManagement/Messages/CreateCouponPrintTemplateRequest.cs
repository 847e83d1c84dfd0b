/*
 * Requests a new coupon print template; adds nothing beyond CreateRequest bound to the template's
 * edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCouponPrintTemplate
[TypeScriptMessage]
public class CreateCouponPrintTemplateRequest : CreateRequest<CouponPrintTemplateForEditionDTO>
{
    public CreateCouponPrintTemplateRequest() : base()
    {
    }
}
#endregion
