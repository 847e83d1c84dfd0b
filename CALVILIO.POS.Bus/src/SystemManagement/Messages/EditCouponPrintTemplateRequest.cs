/*
 * Asks to edit the coupon print template named by Id, overridden here and starting at 0; other
 * content comes from EditRequest.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCouponPrintTemplate
[TypeScriptMessage]
public class EditCouponPrintTemplateRequest : EditRequest<CouponPrintTemplateForEditionDTO>
{
    public EditCouponPrintTemplateRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
