/*
 * Requests month payment sales for a workplace that may be left unset. They come back as an array
 * of PaymentSalesWidgetDTO that starts empty, so it is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceMonthPaymentSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceMonthPaymentSalesWidgetRequest()
        {
            // Nullable and null by default, so an unset id is distinct from 0.
            WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceMonthPaymentSalesWidgetResponse : AbstractMessage
    {
        public GetWorkplaceMonthPaymentSalesWidgetResponse()
        {
            Sales = new PaymentSalesWidgetDTO[] { };
        }

        public PaymentSalesWidgetDTO[] Sales { get; set; }
    }
}
