/*
 * Requests the coupon print template list as list DTOs; adds no members to GetAllRequest and is
 * flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAllCouponPrintTemplates
[TypeScriptMessage(IsBlocking = true)]
public class GetAllCouponPrintTemplatesRequest : GetAllRequest<CouponPrintTemplateInListDTO>
{
    public GetAllCouponPrintTemplatesRequest() : base()
    {
    }
}
#endregion
