/*
 * Asks whether a coupon print template may be deleted, naming it by Id, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CanDeleteCouponPrintTemplateRequest : AbstractMessage
{
    public CanDeleteCouponPrintTemplateRequest()
    {
        Id = 0;
    }

    public int Id { get; set; }
}
