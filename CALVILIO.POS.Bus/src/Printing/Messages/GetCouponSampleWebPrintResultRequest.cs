/*
 * Request message that carries one coupon print template DTO, the same type the coupon preview
 * request uses.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetCouponSampleWebPrintResultRequest : AbstractMessage
    {
        public GetCouponSampleWebPrintResultRequest()
        {
            // Starts as an empty template object, not null, so handlers can read it without a null
            // check unless it is reassigned.
            Template = new CouponPrintTemplateForEditionDTO();
        }
        public CouponPrintTemplateForEditionDTO Template { get; set; }
    }
}
