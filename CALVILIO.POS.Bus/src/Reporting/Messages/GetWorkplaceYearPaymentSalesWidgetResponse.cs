/*
 * A response holding PaymentSalesWidgetDTO items in an array that starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceYearPaymentSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceYearPaymentSalesWidgetResponse()
        {
            this.Sales = new PaymentSalesWidgetDTO[0];
        }

        public PaymentSalesWidgetDTO[] Sales { get; set; }
    }
}
