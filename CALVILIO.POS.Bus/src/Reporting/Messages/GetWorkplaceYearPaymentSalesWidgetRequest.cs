/*
 * A request with an optional WorkplaceId that starts null, the same shape as the other year widget
 * requests.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceYearPaymentSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceYearPaymentSalesWidgetRequest()
        {
            this.WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }
}
