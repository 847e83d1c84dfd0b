/*
 * Asks to delete one coupon print template by Id, overridden here and starting at 0; the request
 * is flagged IsBlocking, unlike its response.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
#region DeleteCouponPrintTemplate
[TypeScriptMessage(IsBlocking = true)]
public class DeleteCouponPrintTemplateRequest : DeleteRequest<CouponPrintTemplateInListDTO>
{
    public DeleteCouponPrintTemplateRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }

}
#endregion
