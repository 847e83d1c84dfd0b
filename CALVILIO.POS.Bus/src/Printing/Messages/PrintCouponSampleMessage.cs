/*
 * Request and response pair for printing a coupon sample. The request carries the coupon template
 * being edited and a printer name that starts empty. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintCouponSampleRequest : AbstractMessage
    {
        public PrintCouponSampleRequest()
        {
            PrinterName = string.Empty;
            Template = new CouponPrintTemplateForEditionDTO();
        }

        public CouponPrintTemplateForEditionDTO Template { get; set; }

        public string PrinterName { get; set; }
    }

    [TypeScriptMessage]
    public class PrintCouponSampleResponse : AbstractMessage
    {
    } 
}
