/*
 * Reports whether a coupon print template can be deleted and why; a new instance reads false with
 * an empty, non-null Reason.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CanDeleteCouponPrintTemplateResponse : AbstractMessage
{
    public CanDeleteCouponPrintTemplateResponse()
    {
        CanBeDeleted = false;
        Reason = string.Empty;
    }

    public bool CanBeDeleted { get; set; }
    public string Reason { get; set; }
}
