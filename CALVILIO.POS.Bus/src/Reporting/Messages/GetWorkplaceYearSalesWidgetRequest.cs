/*
 * A request with an optional WorkplaceId that defaults to null, the same shape as the other widget
 * requests.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceYearSalesWidgetRequest : AbstractMessage
    {
        public GetWorkplaceYearSalesWidgetRequest()
        {
            this.WorkplaceId = null;
        }

        public int? WorkplaceId { get; set; }
    }
}
