/*
 * Asks to copy the coupon print template with the given Id; Id is overridden and starts at 0 until
 * a sender sets it.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCouponPrintTemplate
[TypeScriptMessage]
public class DuplicateCouponPrintTemplateRequest : DuplicateRequest<CouponPrintTemplateForEditionDTO>
{
    public DuplicateCouponPrintTemplateRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
